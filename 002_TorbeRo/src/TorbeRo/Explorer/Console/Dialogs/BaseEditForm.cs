using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// The form that adds or edits one account of a cloud type: a header with the logo, title and
    /// description, the account's fields, and Save, Save as new (when editing) and Test connection.
    /// Saving while editing replaces the edited account; a new account named as an existing one of
    /// its kind replaces that one once the user agrees.
    /// </summary>
    public abstract class BaseEditForm : BaseDialog
    {
        protected CloudType _cloudType;
        private bool m_editMode;
        private bool m_overridePrevious;
        private int m_nextFieldTop = 78;

        protected PictureBox pictureLogo;
        protected Label titleLabel;
        protected Label lblDescription;
        protected Label lineTop;
        protected Button btnTest;
        protected Button btnAddNew;
        protected PictureBox testPic;
        protected Label testLbl;

        protected BaseEditForm()
        {
            InitializeComponent();
            InitDialog();
        }

        /// <summary>
        /// The account as the fields describe it, as a new settings object.
        /// </summary>
        public abstract ISettings GetSettings();

        /// <summary>
        /// Shows the account's settings for editing; null prepares the form for a new account.
        /// </summary>
        public abstract void SetSettings(ISettings settings);

        public CloudType CloudType
        {
            get { return GetCloudType(); }
            set { SetCloudType(value); }
        }

        public virtual CloudType GetCloudType()
        {
            return _cloudType;
        }

        public virtual void SetCloudType(CloudType value)
        {
            _cloudType = value;
        }

        /// <summary>
        /// True while an existing account is shown; only then is Save as new offered.
        /// </summary>
        protected bool EditMode
        {
            get { return m_editMode; }
            set
            {
                m_editMode = value;
                btnAddNew.Visible = value;
            }
        }

        protected bool OkButtonEnabled
        {
            set
            {
                btnOK.Enabled = value;
                btnAddNew.Enabled = value;
            }
        }

        protected bool ButtonAddNewEnabled
        {
            set { btnAddNew.Enabled = value; }
        }

        /// <summary>
        /// Whether the last save replaced the account shown (or the one of the same name) rather
        /// than adding a new account.
        /// </summary>
        public bool DidLastSaveActionOverridePreviousAccount()
        {
            return m_overridePrevious;
        }

        public void SetDescription(string text)
        {
            lblDescription.Text = text;
        }

        public void SetLogo(Image image)
        {
            pictureLogo.Image = image;
        }

        /// <summary>
        /// The form as for a new account, before any settings are shown.
        /// </summary>
        protected void InitDialog()
        {
            EditMode = false;
            testLbl.Text = string.Empty;
        }

        /// <summary>
        /// A service endpoint: a host with an optional port and path, or a full http(s) address.
        /// </summary>
        protected static bool IsValidCustomURL(string url)
        {
            Uri uri;
            url = (url ?? string.Empty).Trim();
            return url.Length > 0 && Uri.TryCreate(url.Contains("://") ? url : "http://" + url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Test connection and its outcome sit in a row above the buttons, whatever the form's size.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            int top = ButtonsPanel.Top - btnTest.Height - 8;
            btnTest.Location = new Point(12, top);
            testPic.Location = new Point(btnTest.Right + 8, top + 4);
            testLbl.Location = new Point(testPic.Right + 4, top + 5);
        }

        /// <summary>
        /// A labelled text box in the next row of the form's fields.
        /// </summary>
        protected TextBox AddTextBox(string label, bool password = false)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, m_nextFieldTop + 3), Size = new Size(112, 16) });
            var box = new TextBox { Location = new Point(128, m_nextFieldTop), Size = new Size(208, 20), UseSystemPasswordChar = password };
            Controls.Add(box);
            m_nextFieldTop += 27;
            return box;
        }

        protected CheckBox AddCheckBox(string text)
        {
            var box = new CheckBox { Text = text, Location = new Point(128, m_nextFieldTop), Size = new Size(208, 20) };
            Controls.Add(box);
            m_nextFieldTop += 25;
            return box;
        }

        /// <summary>
        /// Sizes the form to the rows added, with the test row and the buttons below them.
        /// </summary>
        protected void FitToFields()
        {
            ClientSize = new Size(348, m_nextFieldTop + 36 + ButtonsPanel.Height);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            titleLabel.Text = Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Save(EditMode);
        }

        private void btnAddNew_Click(object sender, EventArgs e)
        {
            Save(false);
        }

        /// <summary>
        /// A new account whose name an account of the same kind has replaces that account once the
        /// user agrees; otherwise the form stays open.
        /// </summary>
        private void Save(bool overridePrevious)
        {
            m_overridePrevious = overridePrevious;
            if (!overridePrevious)
            {
                var settings = (Settings)GetSettings();
                Settings existing = OptionsFactory.Factory.Serializer.SettingsCollection.Find(s => s.CloudType == settings.CloudType
                    && string.Equals(s.Name, settings.Name, StringComparison.InvariantCultureIgnoreCase));
                if (existing != null)
                {
                    if (MessageBox.Show(this, string.Format(Resources.strAccountAlreadyExists, settings.Name), OptionsFactory.ProductName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                    m_overridePrevious = true;
                }
            }
            // Set last: Mono closes a modal form as soon as its DialogResult is set.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opens the account as the fields describe it and lists its root, showing the outcome.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ConnectionFactory.Create((Settings)GetSettings()).ConnectedBucket.GetItems();
                testPic.Image = Resources.ok;
                testLbl.Text = Resources.strConnectionSuccess;
            }
            catch (Exception ex)
            {
                testPic.Image = Resources.error;
                testLbl.Text = Resources.strConnectionFailed + ": " + ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            pictureLogo = new PictureBox();
            titleLabel = new Label();
            lblDescription = new Label();
            lineTop = new Label();
            btnTest = new Button();
            btnAddNew = new Button();
            testPic = new PictureBox();
            testLbl = new Label();
            SuspendLayout();
            pictureLogo.Location = new Point(12, 12);
            pictureLogo.Size = new Size(32, 32);
            pictureLogo.SizeMode = PictureBoxSizeMode.Zoom;
            titleLabel.Location = new Point(56, 10);
            titleLabel.Size = new Size(280, 18);
            titleLabel.Font = new Font(Font, FontStyle.Bold);
            lblDescription.Location = new Point(56, 30);
            lblDescription.Size = new Size(280, 32);
            lineTop.BorderStyle = BorderStyle.Fixed3D;
            lineTop.Location = new Point(0, 66);
            lineTop.Size = new Size(400, 2);
            ButtonsPanel.Dock = DockStyle.Bottom;
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnTest.Text = Resources.strTestConnection;
            btnTest.Size = new Size(110, 23);
            btnTest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnTest.Click += btnTest_Click;
            btnAddNew.Text = Resources.strSaveAsNewAccount;
            btnAddNew.Location = new Point(128, 12);
            btnAddNew.Size = new Size(106, 23);
            btnAddNew.Click += btnAddNew_Click;
            ButtonsPanel.Controls.Add(btnAddNew);
            btnOK.DialogResult = DialogResult.None;
            btnOK.Click += btnOK_Click;
            testPic.Size = new Size(16, 16);
            testPic.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            testLbl.AutoSize = true;
            testLbl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Controls.Add(pictureLogo);
            Controls.Add(titleLabel);
            Controls.Add(lblDescription);
            Controls.Add(lineTop);
            Controls.Add(btnTest);
            Controls.Add(testPic);
            Controls.Add(testLbl);
            ResumeLayout(false);
        }
    }
}
