/*
 * Runs a wizard that creates a new import or export job, or updates an existing one. It adds a
 * welcome step, a manifest step, an import- or export-specific advanced options step, an address
 * step and a finish step, in that order, and all of them share one settings object. Moving forward
 * from the address step sends the manifest to the job client, and for imports it then requests a
 * shipping label. Validity and download events from the steps set a "manifest saved" flag, which
 * decides together with step validity whether Save is enabled. Closing on the finish step while
 * the returned signature is unsaved asks the user to save it.
 */
using System;
using System.ComponentModel;
using TorbeRo.Client.IO;
using TorbeRo.S3Client.ImportExport.Data;
using TorbeRo.S3Client.ImportExport;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Shared.Dialogs;
using TorbeRo.Explorer.Console.Wizard.Steps;

using SaveFileDialog=System.Windows.Forms.SaveFileDialog;
using MessageBox=System.Windows.Forms.MessageBox;
using MessageBoxButtons=System.Windows.Forms.MessageBoxButtons;
using DialogResult=System.Windows.Forms.DialogResult;
using File=System.IO.File;
using Environment=System.Environment;
using Cursors=System.Windows.Forms.Cursors;

public class ImportExportWizard : JobDialogBase
{		
	/// <summary>
	/// A null id means a new job in the constructor and the title. Address_OnBeforeNext also treats
	/// an empty string as a new job.
	/// </summary>
	private string m_jobId;
	
	private NewWelcome m_welcome;
	private NewManifest m_manifest;
	private TorbeRo.Explorer.Console.Wizard.Steps.Address m_address;
	private NewFinish m_finish;
	
	/// <summary>
	/// Only the advanced options field that matches m_isExport is created; the other stays null, so
	/// every use of these fields branches on m_isExport.
	/// </summary>
	private TorbeRo.Explorer.Console.Wizard.Steps.ImportAdvancedOptions m_importAdvOptions;
	private ExportAdvancedOptions m_exportAdvOptions;
	
	/// <summary>
	/// Set once in the constructor; it decides the settings type, the step types, the title and
	/// whether a shipping label is requested.
	/// </summary>
	private bool m_isExport;

	/// <summary>
	/// One settings instance shared by the manifest, advanced options and address steps; steps
	/// write into it with SaveToSettings and read from it with LoadFromSettings.
	/// </summary>
	private ManifestSettings m_importOptions;

	/// <summary>
	/// True when the manifest needs no saving: after a file save, a download or, for exports, a
	/// path selection. Option or validity changes can clear it, and Save is enabled only while it
	/// is false.
	/// </summary>
	private bool m_manifestSaved;

	private ClientConfig m_config;

	public string GetJobName()
	{
		return m_jobId;
	}

	public void SetJobName(string value)
	{
		m_jobId = value;
		// With export and value "J1" the title is the update-export format filled with "J1"; with
		// null it falls back to the plain wizard name.
		Dialog.Text = m_isExport ? (value != null ? string.Format(Resources.strUpdateExportJobWizardName, value) : Resources.strExportWizardName) : (value != null ? string.Format(Resources.strUpdateImportJobWizardName, value) : Resources.strImportWizardName);
	}

	/// <summary>
	/// Loaded from and written back to the general options. After a manifest save it holds the full
	/// file path chosen, which then becomes the next dialog's InitialDirectory.
	/// </summary>
	private string m_manifestDir;

	public string GetManifestLocation()
	{
		return m_manifestDir;
	}

	public void SetManifestLocation(string value)
	{
		m_manifestDir = value;
	}
	
	/// <summary>
	/// Starts true so closing never prompts unless a job was created. Only a successful CreateJob
	/// sets it false, and only writing the signature file sets it back to true.
	/// </summary>
	private bool m_signatureSaved = true;
	
	/// <summary>
	/// Builds no steps and sets no fields; only the other constructor wires up the wizard.
	/// </summary>
	public ImportExportWizard()
	{
	}

	public ImportExportWizard(bool isExport, string jobId, ClientConfig config)
	{
		m_config = config;			
		m_isExport = isExport;

		// ExportSettings must derive from ManifestSettings, because it is stored here and later
		// cast back for the export options step.
		if(m_isExport) {
			m_importOptions = new ExportSettings();
		}
		else {
			m_importOptions = new ManifestSettings();
		}

		m_importOptions.CloudExplorerID = OptionsFactory.ProductName;

		m_jobId = jobId;
		
		Dialog.Icon = Resources.mainicon_pro;
		
		if(m_isExport) {
			Dialog.Text = m_jobId != null ? string.Format(Resources.strUpdateExportJobWizardName, m_jobId) : Resources.strExportWizardName;
		}
		else {
			Dialog.Text = m_jobId != null ? string.Format(Resources.strUpdateImportJobWizardName, m_jobId) : Resources.strImportWizardName;
		}

		// The second argument tells each step whether an existing job is being updated.
		m_welcome = new NewWelcome(m_isExport, m_jobId != null);
		Dialog.Steps.Add(m_welcome);

		m_manifest = m_isExport ? new NewExportManifest(m_jobId != null, m_jobId, m_config) : new NewManifest(m_jobId != null, m_jobId, m_config);
		
		m_manifest.SetSettings(m_importOptions);
		m_manifest.AddManifestLoaded(new EventHandler(Manifest_OnLoaded));
		m_manifest.AddBeforeNext(new CancelRequestHandler(Manifest_OnBeforeNext));
		m_manifest.AddValidChanged(new EventHandler(Manifest_OnValidChanged));
		m_manifest.AddManifestDownloaded(new EventHandler(Manifest_OnDownloaded));

		if(m_isExport) {
			// For exports, picking a save path counts as saved, so it reuses the downloaded
			// handler.
			m_manifest.AddPathSelected(new EventHandler(Manifest_OnDownloaded));
		}

		Dialog.Steps.Add(m_manifest);

		if(m_isExport) {
			m_exportAdvOptions = new ExportAdvancedOptions();
			// This cast holds because m_importOptions was created as ExportSettings in the export
			// branch above.
			m_exportAdvOptions.Init((ExportSettings)m_importOptions);

			Dialog.Steps.Add(m_exportAdvOptions);
			m_exportAdvOptions.AddValidChanged(new EventHandler(AdvancedOptions_OnValidChanged));
		}
		else {
			m_importAdvOptions = new ImportAdvancedOptions();
			Dialog.Steps.Add(m_importAdvOptions);
			m_importAdvOptions.Init(m_importOptions);
			m_importAdvOptions.AddValidChanged(new EventHandler(AdvancedOptions_OnValidChanged));
		}

		m_address = new TorbeRo.Explorer.Console.Wizard.Steps.Address(m_isExport);
		m_address.CustomsFieldsVisible = true;
		m_address.SetSettings(m_importOptions);
		m_address.AddValidChanged(new EventHandler(Address_OnValidChanged));
		m_address.AddBeforeBack(new CancelRequestHandler(Address_OnBeforeBack));
		m_address.AddBeforeNext(new CancelRequestHandler(Address_OnBeforeNext));
		Dialog.Steps.Add(m_address);

		m_finish = new NewFinish();
		m_finish.AddShown(new EventHandler(Finish_OnShown));
		m_finish.AddSaveSignatureClick(new EventHandler(Finish_OnSaveSignatureClick));
		Dialog.Steps.Add(m_finish);
		
		Dialog.AddSaveClick(new EventHandler(Dialog_OnSaveClick));
		Dialog.Closing += new System.ComponentModel.CancelEventHandler(Dialog_Closing);
		
		// Read last, after all steps exist; Dialog_Closing persists whatever value it holds by
		// then.
		m_manifestDir = OptionsFactory.Factory.Serializer.GeneralOptions.ImportExportManifestLocation;
	}

	/// <summary>
	/// The manifest step has filled the shared settings, so the advanced options and address steps
	/// reload from them to show the loaded values.
	/// </summary>
	void Manifest_OnLoaded(object sender, EventArgs e)
	{
		if(m_isExport) {
			m_exportAdvOptions.LoadFromSettings();
		}
		else {
			m_importAdvOptions.LoadFromSettings();
		}

		m_address.LoadFromSettings();
	}

	void Manifest_OnDownloaded(object sender, EventArgs e)
	{
		m_manifestSaved = true;
	}

	void AdvancedOptions_OnValidChanged(object sender, EventArgs e)
	{
		m_manifestSaved = false;
		UpdateSaveButton();
	}
	
	/// <summary>
	/// Valid and downloading marks the manifest saved, and not downloading clears the flag.
	/// Downloading while invalid leaves the flag as it was.
	/// </summary>
	void Manifest_OnValidChanged(object sender, EventArgs e)
	{
		if(m_manifest.IsValid && m_manifest.IsDownloading) {
			m_manifestSaved = true;
		}

		if(!m_manifest.IsDownloading) {
			m_manifestSaved = false;
		}

		UpdateSaveButton();
	}

	private void UpdateSaveButton()
	{
		// For example, unsaved, manifest valid and address valid gives an enabled button; any one
		// false disables it.
		Dialog.SetSaveEnabled(!m_manifestSaved && m_manifest.IsValid && m_address.IsValid);
	}

	/// <summary>
	/// Commits the manifest step's values before leaving it and hands its manifest lines to the
	/// address step.
	/// </summary>
	void Manifest_OnBeforeNext(CancelEventArgs e)
	{
		m_manifest.SaveToSettings();
		m_address.manifestLines = m_manifest.ManifestLines;
	}

	/// <summary>
	/// Commits the address fields so they survive going back, and resets the Next button to the
	/// standard label.
	/// </summary>
	void Address_OnBeforeBack(CancelEventArgs e)
	{
		m_address.SaveToSettings();
		Dialog.ButtonNext.Text = Resources.strNext;
	}

	void Address_OnValidChanged(object sender, System.EventArgs e)
	{
		if(m_manifest.IsDownloading)
		{
			m_manifestSaved = true;
		}
		else
		{
			m_manifestSaved = false;
		}

		UpdateSaveButton();
	}
	
	/// <summary>
	/// On the way to the finish step, it commits the address fields and creates or updates the job.
	/// On failure it sets e.Cancel, which keeps the wizard on this step and shows the error.
	/// newJobCreated becomes true on both a successful create and a successful update.
	/// </summary>
	void Address_OnBeforeNext(CancelEventArgs e)
	{
		m_address.SaveToSettings();
		ImportExportClient jobController = new ImportExportClient(((CloudSession)(object)m_manifest.GetAccount()).GetS3Model());

		Dialog.Cursor = Cursors.WaitCursor;
		
		try {				
			bool newJobCreated = false;
			string jobId = string.Empty;

			if(string.IsNullOrEmpty(m_jobId)) {
				try {
					CreateJobResult jobResult = jobController.CreateJob(m_isExport ? JobType.Export : JobType.Import, m_address.GetManifest(), false);
					m_finish.Response = jobResult;

					// Only a brand-new job marks the signature as unsaved; an update does not, so
					// closing after an update does not prompt.
					m_signatureSaved = false;
					
					newJobCreated = true;
					jobId = jobResult.JobId;
				}
				catch(Exception ex) {
					e.Cancel = true;
					ErrorLogger.Error(TextData.StringTable.CreateJobFailedLogMessage(), ex);
					ErrorForm.ShowError(Dialog, Resources.strCreateJobRequestFailed, ex);
				}
			}
			else {
				try {
					m_finish.Response = jobController.UpdateJob(m_jobId, m_address.GetManifest(), m_isExport ? JobType.Export : JobType.Import);
					
					newJobCreated = true;
					jobId = m_jobId;
				}
				catch(Exception ex) {
					e.Cancel = true;
					ErrorLogger.Error(TextData.StringTable.UpdateJobFailedLogMessage(), ex);
					ErrorForm.ShowError(Dialog, Resources.strUpdateJobRequestFailed, ex);
				}
			}

			// A shipping label is requested only for imports, and only when the create or update
			// call succeeded.
			if(!m_isExport) {
				if(newJobCreated) {
					try {
						string shippingLabelUrl = jobController.GetShippingLabel(jobId, m_address.GetEmail(), m_address.GetContactName(), m_address.GetCompanyName(), m_address.GetStreet(), m_address.GetCity(), m_address.GetState(), m_address.GetCountry(), m_address.GetZip(), m_address.GetPhone(), m_address.GetTaxId()).ShippingLabelURL;
						string key, bucketName;
					
						// If the label URL splits into a bucket and key, it is replaced by a
						// download URL valid for one day, built from the account settings;
						// otherwise the URL is shown unchanged.
						if(ClientFactory.TryParseUrl(shippingLabelUrl, out bucketName, out key)) {
							shippingLabelUrl = ClientFactory.GenerateUrl(new CloudSession(m_manifest.GetAccount().GetSettings()), bucketName, key, string.Empty, UrlType.Download, TimeSpan.FromDays(1), null, null, null, null);
						}
						
						m_finish.StrShippingLabelURL = shippingLabelUrl;
					}
					catch(Exception ex) {
						ErrorLogger.Error(TextData.StringTable.UpdateAddressFailedLogMessage(), ex);
						ErrorForm.ShowError(Dialog, TextData.StringTable.SaveAddressFailedMessage(), ex);
					}
				}
			}
		}
		finally {
			// Restores the cursor even when a call throws.
			Dialog.Cursor = Cursors.Default;
		}
	}
	
	private void Dialog_OnSaveClick(object sender, EventArgs e)
	{
		SaveManifestData(null);
	}

	/// <summary>
	/// Prompts only on the finish step with an unsaved signature. Declining the file dialog inside
	/// SaveSignatureData cancels the close. The manifest location is written back even when the
	/// close is cancelled.
	/// </summary>
	void Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		if(!m_signatureSaved && Dialog.CurrentStep is NewFinish) {
			Dialog.Minimizable = false;
			if(DialogResult.Yes == MessageBox.Show(Dialog, Resources.strDoYouWantToSaveSignature, Dialog.Text, MessageBoxButtons.YesNo)) {
				SaveSignatureData(e);
			}
		}

		OptionsFactory.Factory.Serializer.GeneralOptions.ImportExportManifestLocation = m_manifestDir;
	}
	
	/// <summary>
	/// Shows the manifest step's comment on the finish step each time it appears.
	/// </summary>
	private void Finish_OnShown(object sender, EventArgs e)
	{
		m_finish.StrManifest = m_manifest.GetComment();
	}

	private void Finish_OnSaveSignatureClick(object sender, EventArgs e)
	{
		SaveSignatureData(null);
	}
	
	/// <summary>
	/// e is null when called from the finish button and set when called from closing; cancelling
	/// the file dialog cancels the close only in the second case. A name without the expected
	/// suffix draws a warning but is still written. Success enables Close.
	/// </summary>
	private void SaveSignatureData(CancelEventArgs e)
	{
		SaveFileDialog dialog = new SaveFileDialog();
		dialog.InitialDirectory = !string.IsNullOrEmpty(m_manifestDir) ? m_manifestDir : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		dialog.FileName = TextData.StringTable.SignatureFileName();
		dialog.Title = Resources.strSaveSignatureFileTitle;
		dialog.Filter = Resources.strSignatureFileFilter;
		
		if(DialogResult.OK == dialog.ShowDialog(Dialog)) {
			if(!dialog.FileName.EndsWith(TextData.StringTable.SignatureFileName())) {
				MessageBox.Show(Dialog.CurrentStep, Resources.strSignatureFilenameWarning, Dialog.Text, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			
			Dialog.Cursor = Cursors.WaitCursor;
			
			try
			{
				File.WriteAllText(dialog.FileName, m_finish.Response.SignatureFileContents);
				m_signatureSaved = true;

				Dialog.SetCloseEnabled(true);
				m_finish.SignatureFileName = dialog.FileName;
			}
			finally
			{
				Dialog.Cursor = Cursors.Default;
			}
		}
		else
		{
			if(e != null) {
				e.Cancel = true;
			}
			
			Dialog.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Stores the chosen full path in m_manifestDir, writes the address step's manifest text there,
	/// and marks it saved so Save turns off until something changes. It returns true when written
	/// and false when the dialog is dismissed.
	/// </summary>
	bool SaveManifestData(System.ComponentModel.CancelEventArgs e)
	{
		SaveFileDialog dialog = new SaveFileDialog();
		dialog.InitialDirectory = !string.IsNullOrEmpty(m_manifestDir) ? m_manifestDir : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		dialog.FileName = Resources.strManifestFileName;
		dialog.Title = Resources.strSaveManifestFileTitle;
		dialog.Filter = Resources.strManifestFileFilter;
		
		if(DialogResult.OK == dialog.ShowDialog(Dialog)) {
			Dialog.Cursor = Cursors.WaitCursor;
			
			try
			{
				m_manifestDir = dialog.FileName;
			
				File.WriteAllText(m_manifestDir, m_address.GetManifest());
				m_manifestSaved = true;
				
				Dialog.SetSaveEnabled(false);
			}
			finally
			{
				Dialog.Cursor = Cursors.Default;
			}
		
			return true;
		}
		else
		{
			if(e != null) {
				e.Cancel = true;
			}
			
			Dialog.Cursor = Cursors.Default;
			return false;
		}
	}
}
