/*
 * Edits the defaults for one bucket: the storage class and the notification settings (an enabled
 * flag and a topic). SetBucket has to run first, because the later steps read m_client. PreInit
 * checks a storage-class radio from the bucket's stored S3ContainerSettings. WorkerDoWork then
 * fetches the notification on a BackgroundWorker, and WorkerCompleted fills the SNS controls from
 * it. Apply writes the chosen class into the container settings, saves the settings, and saves the
 * notification only if one was loaded.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using TorbeRo.Client;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;
using TorbeRo.S3Client;
using TorbeRo.S3Client.Data;
using TorbeRo.Shared.Controls;
using TextData;

namespace TorbeRo.Explorer.Console.Controls.Options
{
    public class BucketDefaults : BaseOptions
    {
        private BucketItem2 m_client;
        /// <summary>
        /// Null until PreInit finds S3 settings for the bucket; Apply creates and registers one if
        /// it is still null, so a second Apply reuses it.
        /// </summary>
        private S3ContainerSettings m_containerSettings;
        /// <summary>
        /// Set only when the worker returned an RRSNotification; while it is null, Apply does not
        /// save the notification.
        /// </summary>
        private RRSNotification m_notification;

        private IContainer m_IContainer;
        private NoteControl m_sns_note;
        private LinkLabel m_buy_link;
        private CheckBox m_sns_check;
        private Label m_sns_topic_lbl;
        private Label m_example_msg_lbl;
        private TextBox m_sns_topic;
        private Label m_sns_hint_lbl;
        private NoteControl m_sns_help;
        private LinkLabel m_sns_link;
        private RadioButton m_rbt_reduced;
        private RadioButton m_rbtn_standard;
        private PictureBox m_pic_reduced;
        private FlowLayoutPanel m_flowLayout;
        private ToolTip m_toolTip;
        private RadioButton m_rbt_standardIA;
        private PictureBox m_pic_standard;
        private PictureBox m_pic_standardIA;

        public void SetBucket(StorageItem item)
        {
            // The as-cast leaves m_client null for any StorageItem that is not a BucketItem2.
            m_client = item as BucketItem2;
        }

        public BucketDefaults()
        {
            InitializeComponent();
            // Set after InitializeComponent because m_sns_help is created there.
            m_sns_help.NoteText = Resources.strSnsNote;
        }        
        
        #region IInit interface 
        
        /// <summary>
        /// Does nothing without a client. If there are no stored settings, or they are not
        /// S3ContainerSettings, Standard is checked. If they hold none of the three handled
        /// classes, no radio is checked. Changing Checked raises CheckedChanged, which runs
        /// ValueChanged and marks the page changed.
        /// </summary>
        public override void PreInit()
        {
            if(m_client != null)
            {
                m_containerSettings = m_client.GetStorage().GetContainerSettings(m_client.Name) as S3ContainerSettings;

                if(m_containerSettings != null)
                {
                    if(m_containerSettings.StorageClass == StorageClassType.Standard)
                    {
                        m_rbtn_standard.Checked = true;
                    }
                    else if (m_containerSettings.StorageClass == StorageClassType.ReducedRedundancy)
                    {
                        m_rbt_reduced.Checked = true;
                    }
                    else if (m_containerSettings.StorageClass == StorageClassType.StandardIA)
                    {
                        m_rbt_standardIA.Checked = true;
                    }
                }
                else
                {
                    m_rbtn_standard.Checked = true;
                }
            }
        }

        #endregion
        
        #region Override base options impelementation
        
        /// <summary>
        /// Runs on the worker thread and touches no controls. Any exception, including one from a
        /// null m_client, is stored in e.Result, so WorkerCompleted shows it rather than seeing it
        /// as e.Error. Cancellation is checked only after the fetch returns.
        /// </summary>
        public override void WorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                e.Result = m_client.GetNotification(null);
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }

            var bw = (BackgroundWorker)sender;
            if (bw.CancellationPending)
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// A cancelled run never calls SetInit. After an error the message is shown and
        /// SetInit(true) still runs, so the page stays usable without SNS data. A null result
        /// leaves the SNS controls as the designer set them.
        /// </summary>
        public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }
            if (e.Result is Exception)
            {
                ErrorForm.ShowError(this, Resources.strOperationCompleteWithErrors, e.Result as Exception);
                SetInit(true);

                return;
            }

            m_notification = e.Result as RRSNotification;

            if (m_notification != null)
            {
                SetSnsEnabled(true);
                // When these values differ from the current ones, OnSnsEnabledChanged and
                // OnSnsTopicChanged run: the topic controls follow the check box and the page is
                // marked changed.
                m_sns_check.Checked = m_notification.Enabled;
                m_sns_topic.Text = m_notification.Topic;
            }

            SetInit(true);
        }

        /// <summary>
        /// Covers only the check box, its note, help and link; the topic label, box and hint are
        /// switched by OnSnsEnabledChanged.
        /// </summary>
        private void SetSnsEnabled(bool flag)
        {
            m_sns_note.Enabled = flag;
            m_sns_check.Enabled = flag;
            m_sns_help.Enabled = flag;
            m_sns_link.Enabled = flag;
        }
       
        /// <summary>
        /// Skipped unless IsChanged. The storage class is saved before the notification, so if
        /// SaveNotification throws, the class stays saved. The exception also skips
        /// MarkChanged(false), so the page stays changed and Apply returns false after showing the
        /// error.
        /// </summary>
        public override bool Apply()
        {
            try
            {
                if (IsChanged)
                {
                    if (m_containerSettings == null)
                    {
                        m_containerSettings = new S3ContainerSettings();
                        m_containerSettings.Name = m_client.Name;
                        // Registering the new settings with storage lets SaveSettings below
                        // persist them.
                        m_client.GetStorage().AddContainerSettings(m_containerSettings);
                    }

                    if (m_rbtn_standard.Checked)
                    {
                        m_containerSettings.StorageClass = StorageClassType.Standard;
                    }
                    else if(m_rbt_standardIA.Checked)
                    {
                        m_containerSettings.StorageClass = StorageClassType.StandardIA;
                    }
                    else if (m_rbt_reduced.Checked)
                    {
                        m_containerSettings.StorageClass = StorageClassType.ReducedRedundancy;
                    }
                    
                    OptionsFactory.Factory.SaveSettings(false);

                    if(m_notification != null)
                    {
                        m_notification.Enabled = m_sns_check.Checked;
                        m_notification.Topic = m_sns_topic.Text;

                        m_client.SaveNotification(m_notification, null);
                    }
                    MarkChanged(false);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorForm.ShowError(this, Resources.strUnableSaveBucketDefaults, ex);
                return false;
            }
        }

        #endregion
        
        #region Events routines
        
        private void ValueChanged(object sender, EventArgs e)
        {           
            MarkChanged(true);
        }

        private void OnBuyClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(OptionsFactory.BuyPage);
            }
            catch (Exception ex)
            {
                // A failure to open the buy page is logged, not shown.
                ErrorLogger.LogError(StringTable.CachedString1782(), ex);
            }            
        }

        private void OnSnsEnabledChanged(object sender, EventArgs e)
        {
            MarkChanged(true);

            m_sns_topic_lbl.Enabled = m_sns_check.Checked;
            m_example_msg_lbl.Enabled = m_sns_check.Checked;
            m_sns_topic.Enabled = m_sns_check.Checked;
            m_sns_hint_lbl.Enabled = m_sns_check.Checked;
        }

        private void OnSnsLinkClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            BrowserLauncher.Open(StringTable.CachedString1783());
        }

        private void OnSnsTopicChanged(object sender, EventArgs e)
        {
            MarkChanged(true);
        }
        #endregion

        #region Dispose pattern

        /// <summary>
        /// m_IContainer owns the tooltip, so disposing it releases that component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_IContainer != null))
            {
                m_IContainer.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The three storage-class radios share m_flowLayout, which makes them one exclusive group.
        /// The flow break after m_pic_standard puts Standard on its own row. Each radio's
        /// CheckedChanged goes to ValueChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_IContainer = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BucketDefaults));
            this.m_sns_note = new TorbeRo.Shared.Controls.NoteControl();
            this.m_buy_link = new System.Windows.Forms.LinkLabel();
            this.m_sns_check = new System.Windows.Forms.CheckBox();
            this.m_sns_topic_lbl = new System.Windows.Forms.Label();
            this.m_example_msg_lbl = new System.Windows.Forms.Label();
            this.m_sns_topic = new System.Windows.Forms.TextBox();
            this.m_sns_hint_lbl = new System.Windows.Forms.Label();
            this.m_sns_help = new TorbeRo.Shared.Controls.NoteControl();
            this.m_sns_link = new System.Windows.Forms.LinkLabel();
            this.m_rbt_reduced = new System.Windows.Forms.RadioButton();
            this.m_rbtn_standard = new System.Windows.Forms.RadioButton();
            this.m_pic_reduced = new System.Windows.Forms.PictureBox();
            this.m_flowLayout = new System.Windows.Forms.FlowLayoutPanel();
            this.m_pic_standard = new System.Windows.Forms.PictureBox();
            this.m_rbt_standardIA = new System.Windows.Forms.RadioButton();
            this.m_pic_standardIA = new System.Windows.Forms.PictureBox();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.m_IContainer);
            ((System.ComponentModel.ISupportInitialize)(this.optionIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_reduced)).BeginInit();
            this.m_flowLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_standard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_standardIA)).BeginInit();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, StringTable.CachedString121());
            // 
            // m_sns_note
            // 
            resources.ApplyResources(this.m_sns_note, StringTable.CachedString1784());
            this.m_sns_note.BackColor = System.Drawing.Color.Transparent;
            this.m_sns_note.Name = StringTable.CachedString1784();
            this.m_sns_note.TabStop = false;
            // 
            // m_buy_link
            // 
            resources.ApplyResources(this.m_buy_link, StringTable.CachedString145());
            this.m_buy_link.Name = StringTable.CachedString145();
            this.m_buy_link.TabStop = true;
            this.m_buy_link.UseCompatibleTextRendering = true;
            this.m_buy_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnBuyClick);
            // 
            // m_sns_check
            // 
            resources.ApplyResources(this.m_sns_check, StringTable.CachedString1785());
            this.m_sns_check.Name = StringTable.CachedString1785();
            this.m_sns_check.UseVisualStyleBackColor = true;
            this.m_sns_check.CheckedChanged += new System.EventHandler(this.OnSnsEnabledChanged);
            // 
            // m_sns_topic_lbl
            // 
            resources.ApplyResources(this.m_sns_topic_lbl, StringTable.CachedString1786());
            this.m_sns_topic_lbl.Name = StringTable.CachedString1786();
            // 
            // m_example_msg_lbl
            // 
            resources.ApplyResources(this.m_example_msg_lbl, StringTable.CachedString1787());
            this.m_example_msg_lbl.Name = StringTable.CachedString1787();
            // 
            // m_sns_topic
            // 
            resources.ApplyResources(this.m_sns_topic, StringTable.CachedString1788());
            this.m_sns_topic.Name = StringTable.CachedString1788();
            this.m_sns_topic.TextChanged += new System.EventHandler(this.OnSnsTopicChanged);
            // 
            // m_sns_hint_lbl
            // 
            resources.ApplyResources(this.m_sns_hint_lbl, StringTable.CachedString1006());
            this.m_sns_hint_lbl.Name = StringTable.CachedString1006();
            // 
            // m_sns_help
            // 
            resources.ApplyResources(this.m_sns_help, StringTable.CachedString1789());
            this.m_sns_help.BackColor = System.Drawing.Color.Transparent;
            this.m_sns_help.Name = StringTable.CachedString1789();
            this.m_sns_help.TabStop = false;
            // 
            // m_sns_link
            // 
            resources.ApplyResources(this.m_sns_link, StringTable.CachedString1790());
            this.m_sns_link.Name = StringTable.CachedString1790();
            this.m_sns_link.TabStop = true;
            this.m_sns_link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnSnsLinkClick);
            // 
            // m_rbt_reduced
            // 
            resources.ApplyResources(this.m_rbt_reduced, StringTable.CachedString1791());
            this.m_rbt_reduced.Name = StringTable.CachedString1791();
            this.m_rbt_reduced.TabStop = true;
            this.m_rbt_reduced.UseVisualStyleBackColor = true;
            this.m_rbt_reduced.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_rbtn_standard
            // 
            resources.ApplyResources(this.m_rbtn_standard, StringTable.CachedString1792());
            this.m_rbtn_standard.Name = StringTable.CachedString1792();
            this.m_rbtn_standard.TabStop = true;
            this.m_rbtn_standard.UseVisualStyleBackColor = true;
            this.m_rbtn_standard.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_pic_reduced
            // 
            resources.ApplyResources(this.m_pic_reduced, StringTable.CachedString1793());
            this.m_pic_reduced.Name = StringTable.CachedString1793();
            this.m_pic_reduced.TabStop = false;
            this.m_toolTip.SetToolTip(this.m_pic_reduced, resources.GetString(StringTable.CachedString1794()));
            // 
            // m_flowLayout
            // 
            resources.ApplyResources(this.m_flowLayout, StringTable.CachedString134());
            this.m_flowLayout.Controls.Add(this.m_rbtn_standard);
            this.m_flowLayout.Controls.Add(this.m_pic_standard);
            this.m_flowLayout.Controls.Add(this.m_rbt_standardIA);
            this.m_flowLayout.Controls.Add(this.m_pic_standardIA);
            this.m_flowLayout.Controls.Add(this.m_rbt_reduced);
            this.m_flowLayout.Controls.Add(this.m_pic_reduced);
            this.m_flowLayout.Name = StringTable.CachedString134();
            this.m_flowLayout.SetFlowBreak(this.m_pic_standard, true);
            // 
            // m_pic_standard
            // 
            resources.ApplyResources(this.m_pic_standard, StringTable.CachedString1795());
            this.m_pic_standard.Name = StringTable.CachedString1795();
            this.m_pic_standard.TabStop = false;
            this.m_toolTip.SetToolTip(this.m_pic_standard, resources.GetString(StringTable.CachedString1796()));
            // 
            // m_rbt_standardIA
            // 
            resources.ApplyResources(this.m_rbt_standardIA, StringTable.CachedString1797());
            this.m_rbt_standardIA.Name = StringTable.CachedString1797();
            this.m_rbt_standardIA.TabStop = true;
            this.m_rbt_standardIA.UseVisualStyleBackColor = true;
            this.m_rbt_standardIA.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // m_pic_standardIA
            // 
            resources.ApplyResources(this.m_pic_standardIA, StringTable.CachedString1798());
            this.m_pic_standardIA.Name = StringTable.CachedString1798();
            this.m_pic_standardIA.TabStop = false;
            this.m_toolTip.SetToolTip(this.m_pic_standardIA, resources.GetString(StringTable.CachedString1799()));
            // 
            // BucketDefaults
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_flowLayout);
            this.Controls.Add(this.m_sns_link);
            this.Controls.Add(this.m_sns_help);
            this.Controls.Add(this.m_sns_hint_lbl);
            this.Controls.Add(this.m_sns_topic);
            this.Controls.Add(this.m_example_msg_lbl);
            this.Controls.Add(this.m_sns_topic_lbl);
            this.Controls.Add(this.m_sns_check);
            this.Controls.Add(this.m_buy_link);
            this.Controls.Add(this.m_sns_note);
            resources.ApplyResources(this, StringTable.CachedString34());
            this.Name = StringTable.CachedString1800();
            this.Controls.SetChildIndex(this.m_sns_note, 0);
            this.Controls.SetChildIndex(this.m_buy_link, 0);
            this.Controls.SetChildIndex(this.m_sns_check, 0);
            this.Controls.SetChildIndex(this.m_sns_topic_lbl, 0);
            this.Controls.SetChildIndex(this.m_example_msg_lbl, 0);
            this.Controls.SetChildIndex(this.m_sns_topic, 0);
            this.Controls.SetChildIndex(this.m_sns_hint_lbl, 0);
            this.Controls.SetChildIndex(this.m_sns_help, 0);
            this.Controls.SetChildIndex(this.m_sns_link, 0);
            this.Controls.SetChildIndex(this.m_flowLayout, 0);
            this.Controls.SetChildIndex(this.optionIcon, 0);
            this.Controls.SetChildIndex(this.headerLabel, 0);
            this.Controls.SetChildIndex(this.titleLabel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.optionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_reduced)).EndInit();
            this.m_flowLayout.ResumeLayout(false);
            this.m_flowLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_standard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pic_standardIA)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
