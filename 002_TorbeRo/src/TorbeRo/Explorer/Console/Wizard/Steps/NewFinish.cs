using System;
using System.Drawing;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Wizard.Base;
using TorbeRo.S3Client.ImportExport.Data;

namespace TorbeRo.Explorer.Console.Wizard.Steps
{
	/// <summary>
	/// The last page of the Import/Export wizard: the job the service made, its description, where
	/// the shipping label is, and the button that saves the signature file for the device.
	/// </summary>
	public class NewFinish : WizardStep
	{
		private readonly Label m_job;
		private readonly Label m_manifest;
		private readonly LinkLabel m_label;
		private readonly Label m_signatureFile;
		private readonly Button m_saveSignature;
		private CreateJobResult m_response;

		public NewFinish()
		{
			m_job = new Label { Name = "jobLabel", Font = new Font(Font, FontStyle.Bold), Bounds = new Rectangle(16, 16, 600, 24) };
			m_manifest = new Label { Name = "manifestLabel", Bounds = new Rectangle(16, 48, 600, 40) };
			m_label = new LinkLabel { Name = "shippingLabelLink", Bounds = new Rectangle(16, 96, 600, 20) };
			m_saveSignature = new Button { Name = "saveSignatureButton", Text = Resources.strImportExportWizard_SaveButtonText_SaveSignature, Bounds = new Rectangle(16, 128, 200, 25) };
			m_signatureFile = new Label { Name = "signatureFileLabel", Bounds = new Rectangle(224, 132, 390, 20) };
			m_label.LinkClicked += (s, e) => BrowserLauncher.Open(m_label.Text);
			Controls.AddRange(new Control[] { m_job, m_manifest, m_label, m_saveSignature, m_signatureFile });
		}

		/// <summary>
		/// What the service answered to the new or updated job.
		/// </summary>
		public CreateJobResult Response
		{
			get { return m_response; }
			set
			{
				m_response = value;
				m_job.Text = value == null ? string.Empty : value.JobId + (string.IsNullOrEmpty(value.WarningMessage) ? string.Empty : " (" + value.WarningMessage + ")");
				m_saveSignature.Enabled = value != null && value.SignatureFileContents != null;
			}
		}

		public string StrManifest
		{
			get { return m_manifest.Text; }
			set { m_manifest.Text = value; }
		}

		public string StrShippingLabelURL
		{
			get { return m_label.Text; }
			set { m_label.Text = value; }
		}

		public string SignatureFileName
		{
			get { return m_signatureFile.Text; }
			set { m_signatureFile.Text = value; }
		}

		public void AddSaveSignatureClick(EventHandler handler)
		{
			m_saveSignature.Click += handler;
		}
	}
}
