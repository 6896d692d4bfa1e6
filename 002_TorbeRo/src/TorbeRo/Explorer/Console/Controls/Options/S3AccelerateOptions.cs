/*
 * An options page for one storage item's accelerate setting. SetItem stores the item. WorkerDoWork
 * reads the stored container setting on the background worker, and WorkerCompleted shows it in the
 * checkbox. Apply writes the checkbox back, creating the container settings entry if none exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;

namespace TorbeRo.Explorer.Console.Controls.Options
{
  public class S3AccelerateOptions : BaseOptions
  {
    private TagStore m_button;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox m_useS3AccelerateCheckBox;
    private TorbeRo.Shared.Controls.NoteControl m_descriptionLabel;

    public S3AccelerateOptions()
    {
      InitializeComponent();
      m_descriptionLabel.NoteText = Resources.strS3AccelerateDescription;
    }

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(TorbeRo.Explorer.Console.Controls.Options.S3AccelerateOptions));
      this.m_useS3AccelerateCheckBox = new System.Windows.Forms.CheckBox();
      this.m_descriptionLabel = new TorbeRo.Shared.Controls.NoteControl();
      ((System.ComponentModel.ISupportInitialize)(this.optionIcon)).BeginInit();
      this.SuspendLayout();
      //
      // titleLabel
      //
      resources.ApplyResources(this.titleLabel, "m_headerLabel");
      //
      // m_useS3AccelerateCheckBox
      //
      resources.ApplyResources(this.m_useS3AccelerateCheckBox, "m_useS3AccelerateCheckBox");
      this.m_useS3AccelerateCheckBox.Name = "m_useS3AccelerateCheckBox";
      this.m_useS3AccelerateCheckBox.UseVisualStyleBackColor = true;
      this.m_useS3AccelerateCheckBox.CheckedChanged += new System.EventHandler(this.m_useS3AccelerateCheckBox_CheckedChanged);
      //
      // m_descriptionLabel
      //
      resources.ApplyResources(this.m_descriptionLabel, "m_descriptionLabel");
      this.m_descriptionLabel.BackColor = System.Drawing.Color.Transparent;
      this.m_descriptionLabel.Name = "m_descriptionLabel";
      this.m_descriptionLabel.TabStop = false;
      //
      // S3AccelerateOptions
      //
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.Controls.Add(this.m_descriptionLabel);
      this.Controls.Add(this.m_useS3AccelerateCheckBox);
      resources.ApplyResources(this, "$this");
      this.Name = "S3AccelerateOptions";
      this.Controls.SetChildIndex(this.m_useS3AccelerateCheckBox, 0);
      this.Controls.SetChildIndex(this.optionIcon, 0);
      this.Controls.SetChildIndex(this.headerLabel, 0);
      this.Controls.SetChildIndex(this.titleLabel, 0);
      this.Controls.SetChildIndex(this.m_descriptionLabel, 0);
      ((System.ComponentModel.ISupportInitialize)(this.optionIcon)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    public void SetItem(StorageItem item)
    {
      // Items that are not TagStore leave the field null; the worker then reports false and Apply
      // only clears the changed mark.
      m_button = item as TagStore;
    }

    private void m_useS3AccelerateCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      MarkChanged(true);
    }

    public override void WorkerDoWork(object sender, DoWorkEventArgs e)
    {
      S3ContainerSettings containerSettings = null;
      if (m_button != null)
        containerSettings = m_button.GeneralUserOptions().Settings().GetContainerSettings(m_button.Path()) as S3ContainerSettings;

      // False whenever there is no item or no S3ContainerSettings for its path.
      e.Result = containerSettings != null && containerSettings.UseS3Accelerate;
      var worker = (BackgroundWorker)sender;
      if (worker.CancellationPending)
        e.Cancel = true;
    }

    public override void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Cancelled)
        return;
      if (e.Error != null)
      {
        // On error the checkbox stays disabled and unset, and the page is still marked
        // initialized.
        ErrorForm.ShowError(this, e.Error.Message, e.Error);
        SetInit(true);
        return;
      }

      var useS3Accelerate = (bool)e.Result;
      m_useS3AccelerateCheckBox.Enabled = true;
      // Setting Checked raises CheckedChanged, so loading a true value also calls
      // MarkChanged(true).
      m_useS3AccelerateCheckBox.Checked = useS3Accelerate;
      m_descriptionLabel.Enabled = true;
      SetInit(true);
    }

    public override bool Apply()
    {
      try
      {
        if (m_button != null)
        {
          var containerSettings = m_button.GeneralUserOptions().Settings().GetContainerSettings(m_button.Path()) as S3ContainerSettings;
          if (containerSettings == null)
          {
            containerSettings = new S3ContainerSettings { Name = m_button.Name() };
            m_button.UserOptions().AddContainerSettings(containerSettings);
          }

          // Confirmation is asked only when turning the option on from off; declining unchecks the
          // box, so false is saved.
          if (m_useS3AccelerateCheckBox.Checked && !containerSettings.UseS3Accelerate && !m_button.Confirm(AskConfirmationToUseS3Accelerate))
          {
            m_useS3AccelerateCheckBox.Checked = false;
          }

          containerSettings.UseS3Accelerate = m_useS3AccelerateCheckBox.Checked;
        }
        MarkChanged(false);
        return true;
      }
      catch (Exception exc)
      {
        // Any failure shows an error and returns false, leaving the changed mark set.
        ErrorForm.ShowError(this, Resources.strUnableToSaveRequesterPay, exc);
        return false;
      }
    }

    private bool AskConfirmationToUseS3Accelerate(string message)
    {
      // Passed to Confirm as the callback that shows its message; only a Yes answer counts as
      // consent.
      return MessageBox.Show(this, message, OptionsFactory.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
