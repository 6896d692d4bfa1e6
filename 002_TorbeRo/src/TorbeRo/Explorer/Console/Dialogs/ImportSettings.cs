/*
 * A modal dialog imports settings from one of three sources: the configuration files at
 * OptionsFactory's import paths, an exported file picked by path, or settings stored in an online
 * account. Radio-button handlers turn the import checkboxes, merge combos and Confirm button on or
 * off, and swap the options panel between a connect offer and signed-in or signed-out account
 * controls. Confirm runs OnImportClick, which builds an ImportParameters from the control state
 * and passes it to OptionsFactory.Factory.ImportFrom. For the account source it instead downloads,
 * decrypts and adds each chosen settings object.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Client.Options;
using TorbeRo.Explorer.Console.Controls;
using System.ComponentModel;
using TextData;
using TorbeRo.Shared.Dialogs;
using TorbeRo.Shared.Controls;
using System.Windows.Forms;
using System.IO;
using TorbeRo.Base.Options;
using TorbeRo.Base.WebService;
using TorbeRo.Explorer.Console.Options;
using Resources = TorbeRo.Explorer.Console.Properties.Resources;
using GeneralOptions = TorbeRo.Base.Options.GeneralOptions;

namespace TorbeRo.Explorer.Console.Dialogs
{

	public class ImportSettings : Form
	{
		/// <summary>
		/// Copied into ImportParameters.FromFree; Init sets it to true and no handler here changes
		/// it.
		/// </summary>
		private bool m_isFreeToProMigration;
		/// <summary>
		/// Created on first use by ShowYouAreSignedIn and reused after that, so its change-account
		/// handler is attached only once.
		/// </summary>
		private YouAreSignedIn m_MIVEVOAccountSignedIn;
		/// <summary>
		/// Created on first use by ShowYouAreNotSignedIn and reused after that, so its sign-in
		/// handler is attached only once.
		/// </summary>
		private YouAreNotSignedIn m_MIVEVOAccountSignedOut;
		private IContainer components;
		protected Button DismissButton;
		protected Button ConfirmButton;
		protected Label TopInfoLabel;
		protected Label BottomInfoLabel;
		private RadioButton m_rbImportSettingsFromFreeVersion;
		private RadioButton m_rbImportSettingsFrom;
		private TextBox m_tbImportSettingsPath;
		private Button m_buttonAskSettingsPath;
		private Label m_lblWhatToImport;
		private CheckBox m_cbImportAccounts;
		private CheckBox m_cbImportUploadRules;
		private CheckBox m_cbImportFavorites;
		private ComboBox m_cmbAccountsMerge;
		private ComboBox m_cmbUploadRulesMerge;
		private ComboBox m_cmbFavoritesMerge;
		private Panel m_pnlOptions;
		private ImageAndLabel m_imageAndLabel;
		private RadioButton m_rbImportSettingsFromMIVEVO;

		#region Construction 
	
		/// <summary>
		/// InitializeComponent must run before Init, because Init reads and changes controls that
		/// InitializeComponent creates.
		/// </summary>
		public ImportSettings()
		{
			InitializeComponent();
			// Mono closes a modal form as soon as its DialogResult is set, before the click handler
			// runs; the import's handler sets it once the import is done.
			ConfirmButton.DialogResult = DialogResult.None;
			Init();
		}
	
		/// <summary>
		/// When no import version is available, checking the file radio fires
		/// OnImportSettingsFileClick, which enables the path box and browse button. The
		/// free-version radio is then disabled so it cannot be chosen. Every merge combo starts at
		/// index 0, which OnImportClick reads as merge.
		/// </summary>
		private void Init()
		{
			Icon = OptionsFactory.ProductIcon;
			if (!OptionsFactory.Factory.VersionForImportIsAvailable)
			{
				m_rbImportSettingsFrom.Checked = true;
				m_rbImportSettingsFromFreeVersion.Enabled = false;
			}
            
			
			m_cmbAccountsMerge.SelectedIndex = 0;
			m_cmbUploadRulesMerge.SelectedIndex = 0;
			m_cmbFavoritesMerge.SelectedIndex = 0;
			m_rbImportSettingsFromFreeVersion.Text = String.Format(m_rbImportSettingsFromFreeVersion.Text,
				"TordaFen Explorer PRO");
			m_isFreeToProMigration = true;
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Import is possible when the free-version source is checked or the path box holds any
		/// text; the path is not checked here, so a bad path fails later in ExportHelper.Load and
		/// lands in OnImportClick's catch. Changing Enabled on the checkboxes raises
		/// EnabledChanged, which updates their merge combos.
		/// </summary>
		private void EnableOption()
		{
			bool enable = m_rbImportSettingsFromFreeVersion.Checked || (!string.IsNullOrEmpty(m_tbImportSettingsPath.Text));
			m_cbImportAccounts.Enabled = enable;
			m_cbImportFavorites.Enabled = enable;
			m_cbImportUploadRules.Enabled = enable;
			ConfirmButton.Enabled = enable;
		}

		/// <summary>
		/// Serves as the MasterKeyHandler callback, with the options version string passed on as
		/// HashCode. It returns the typed password on OK. On cancel it throws, so the import stops
		/// inside the callback, and if the exception reaches OnImportClick its catch shows the
		/// message.
		/// </summary>
		private string AskPassword(string optionsVersion)
		{
			using (AskMasterPassword askMasterPassword = new AskMasterPassword())
			{
				askMasterPassword.HashCode = optionsVersion;
				if (askMasterPassword.ShowDialog(this) == DialogResult.OK)
				{
					return askMasterPassword.Password;
				}

				throw new Exception(Resources.strImportWasCanceledByUser);

			}
		}

		/// <summary>
		/// Controls.Clear only detaches controls and does not dispose them, so the cached account
		/// controls can be added back later.
		/// </summary>
		private ImageAndLabel ShowConnectOffer()
		{
			m_pnlOptions.Controls.Clear();
            m_pnlOptions.Controls.Add(m_imageAndLabel);
			
			

			return m_imageAndLabel;
		}

		/// <summary>
		/// AccountEmail is read again from GeneralOptions each time the panel is shown, so a new
		/// sign-in shows the current address.
		/// </summary>
		private YouAreSignedIn ShowYouAreSignedIn()
		{
			if (m_MIVEVOAccountSignedIn == null)
			{
                m_MIVEVOAccountSignedIn = new TorbeRo.Shared.Controls.YouAreSignedIn {Dock = DockStyle.Fill};
                m_MIVEVOAccountSignedIn.AddChangeAccountRequested(MIVEVOAccountSignedIn_OnSignout);
			}

			m_pnlOptions.Controls.Clear();
            m_pnlOptions.Controls.Add(m_MIVEVOAccountSignedIn);
            m_MIVEVOAccountSignedIn.AccountEmail = GeneralOptions.Instance.CBLEMail;
		
			
			return m_MIVEVOAccountSignedIn;

		}
		
		private YouAreNotSignedIn ShowYouAreNotSignedIn()
		{
			if (m_MIVEVOAccountSignedOut == null)
			{
                m_MIVEVOAccountSignedOut = new TorbeRo.Shared.Controls.YouAreNotSignedIn { Dock = DockStyle.Fill };
                m_MIVEVOAccountSignedOut.AddSignInRequested(new EventHandler(MIVEVOAccountSignedOut_OnSignIn));
			}

			m_pnlOptions.Controls.Clear();
            m_pnlOptions.Controls.Add(m_MIVEVOAccountSignedOut);

			
			return m_MIVEVOAccountSignedOut;

		}

		#endregion

		#region Events

		/// <summary>
		/// Each import flag needs Checked, Visible and Enabled to be true, so a box still checked
		/// but disabled by the source choice is skipped. For example, favorites and upload rules
		/// are skipped under the account source. A merge flag is true only at combo index 0, and
		/// index 1 gives false.
		/// </summary>
		private void OnImportClick(object sender, EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				
				ImportParameters p = new ImportParameters();
				p.FromFree = m_isFreeToProMigration;
				p.ImportAccounts = m_cbImportAccounts.Checked &&
				                   m_cbImportAccounts.Visible &&
				                   m_cbImportAccounts.Enabled;
				p.MergeAccounts = m_cmbAccountsMerge.SelectedIndex == 0;
				p.ImportUploadRules = m_cbImportUploadRules.Checked &&
				                      m_cbImportUploadRules.Visible &&
				                      m_cbImportUploadRules.Enabled;
				p.MergeUploadRules = m_cmbUploadRulesMerge.SelectedIndex == 0;

				p.ImportFavorites = m_cbImportFavorites.Checked &&
								  m_cbImportFavorites.Visible &&
								  m_cbImportFavorites.Enabled;
				p.MergeFavorites = m_cmbFavoritesMerge.SelectedIndex == 0;

				p.MasterKeyHandler = AskPassword;

				// The account source adds each downloaded settings object directly instead of
				// calling ImportFrom with p.
				if (m_rbImportSettingsFromMIVEVO.Checked)
				{
					LoadSettingsFromMIVEVO();
				}
				else
				{
					if (m_rbImportSettingsFromFreeVersion.Checked)
					{
						p.Serializer = Console.Options.Serializer.Load(OptionsFactory.PathToConfigForImport);
						p.SyncFolders = SyncFolders.Load(OptionsFactory.PathToSyncForImport);
						p.UploadRules = Console.Options.UploadRules.Load(OptionsFactory.PathToUploadRulesForImport);
						p.Favorites = Favorites.Load(OptionsFactory.PathToFavoritesForImport);
					}
					else
					{
						
						var exported = ExportHelper.Load(m_tbImportSettingsPath.Text);
						p.Serializer = exported.Serializer;
						p.SyncFolders = exported.SyncFolders;
						p.UploadRules = exported.UploadRules;
						p.Favorites = exported.Favorites;
					}

					OptionsFactory.Factory.ImportFrom(p);
				}

				Cursor = Cursors.Default;
				// Reached also when LoadSettingsFromMIVEVO returns early: the list dialog
				// cancelled, nothing selected, no password, or the wait form cancelled. Each of
				// these still closes the dialog with OK.
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				MessageBox.Show(this, ex.Message, OptionsFactory.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// DialogResult stays None, so the form stays open after a failed import.
				DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Continues only when the account list returns OK with at least one selection. The
		/// downloads fill a local list captured by the delegate. Settings are added only after
		/// ProcessAction reports completion, so a cancelled wait adds none of them.
		/// </summary>
		private void LoadSettingsFromMIVEVO()
		{

			
			using (StoredAccountsForm selectSettings = new StoredAccountsForm())
			{
				
				selectSettings.SignOutRequested += AccountsForm_OnSignOut;

				DialogResult result = selectSettings.ShowDialog();
				

				List<Settings> mivevoSettings = new List<Settings>();

				if (result == DialogResult.OK && selectSettings.SelectedSettings != null && selectSettings.SelectedSettings.Count > 0)
				{
                    var pwd = GeneralOptions.Instance.GetMIVEVOSettingsEncryptionPassword();

					if( pwd == null)
						return;

					Action act = delegate()
					                 {
					                 	foreach (StoredSettings storedSetting in selectSettings.SelectedSettings)
					                 	{
					                 		string base64Settings = AccountService.GetInstance().DownloadSettings(storedSetting.ID);

					                 		// Each download is decrypted with the running
					                 		// assembly's version and the encryption password
					                 		// fetched above.
					                 		SerializedSettings sets = SerializedSettings.FromEncryptedXML(base64Settings,
																						System.Reflection.Assembly.GetExecutingAssembly().GetName().
																							Version,
																						pwd);
					                 		mivevoSettings.Add(sets.Settings);
					                 	}
					                 };


					if (!CancelableWaitForm.ProcessAction(this, act)) return;


					foreach (Settings mivevoSetting in mivevoSettings)
					{
						OptionsFactory.Factory.AddSettings(mivevoSetting,false);
					}
				}
			}
		}

		/// <summary>
		/// Clears the stored email and password before the service signs out. Unlike
		/// MIVEVOAccountSignedIn_OnSignout, it leaves the options panel unchanged.
		/// </summary>
		void AccountsForm_OnSignOut(object sender, EventArgs e)
		{
            GeneralOptions.Instance.CBLEMail = null;
            GeneralOptions.Instance.MIVEVOPassword = null;
			AccountService.GetInstance().SignOut();
		}
		
		/// <summary>
		/// InitialDirectory is used only when the box is empty; otherwise FileName places the
		/// dialog. The chosen folder is saved to DefaultPathForImport right away, so it stays
		/// stored even if the import is later cancelled. Setting the box text raises TextChanged,
		/// which runs EnableOption.
		/// </summary>
		private void OnAskSettingsFile(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();

			if (String.IsNullOrEmpty(m_tbImportSettingsPath.Text))
				dlg.InitialDirectory = OptionsFactory.Factory.Serializer.GeneralOptions.DefaultPathForImport;
			

			dlg.FileName = m_tbImportSettingsPath.Text;
			dlg.Filter = Resources.strConfigFilesFilter;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FileInfo fi = new FileInfo(dlg.FileName);
				OptionsFactory.Factory.Serializer.GeneralOptions.DefaultPathForImport = fi.Directory.FullName;
				OptionsFactory.Factory.SaveSettings(false);
				m_tbImportSettingsPath.Text = dlg.FileName;
			}
		}

		/// <summary>
		/// CheckedChanged fires on both checking and unchecking, so the path box and browse button
		/// follow the file radio either way.
		/// </summary>
		void OnImportSettingsFileClick(object sender, EventArgs e)
		{
			m_tbImportSettingsPath.Enabled = m_buttonAskSettingsPath.Enabled = m_rbImportSettingsFrom.Checked;
			EnableOption();
		}

		private void OnCheckDestination(object sender, EventArgs e)
		{
			EnableOption();
		}

		/// <summary>
		/// A merge combo is enabled only while its checkbox is both checked and enabled. This
		/// handler runs on CheckedChanged and EnabledChanged.
		/// </summary>
		private void OnImportAccountsClick(object sender, EventArgs e)
		{
			m_cmbAccountsMerge.Enabled = m_cbImportAccounts.Checked && m_cbImportAccounts.Enabled;
		}

		/// <summary>
		/// Runs on CheckStateChanged and EnabledChanged, the same way as the accounts handler.
		/// </summary>
		private void OnImportFavoritesClick(object sender, EventArgs e)
		{
			m_cmbFavoritesMerge.Enabled = m_cbImportFavorites.Checked && m_cbImportFavorites.Enabled;
		}

		private void OnImportUploadRulesCheckedChanged(object sender, EventArgs e)
		{
			m_cmbUploadRulesMerge.Enabled = m_cbImportUploadRules.Checked && m_cbImportUploadRules.Enabled;
		}
		
		private void MIVEVOAccountSignedIn_OnSignout(object sender, EventArgs e)
		{
            GeneralOptions.Instance.CBLEMail = null;
            GeneralOptions.Instance.MIVEVOPassword = null;
			AccountService.GetInstance().SignOut();
			ShowYouAreNotSignedIn();
		}

		
		/// <summary>
		/// The sign-in runs in the wait form. If it is cancelled, the signed-out panel stays in
		/// place.
		/// </summary>
		private void MIVEVOAccountSignedOut_OnSignIn(object sender, EventArgs e)
		{
			Action act = Initialization;

			if (!CancelableWaitForm.ProcessAction(this, act)) return;

			ShowYouAreSignedIn();
			
		}

        /// <summary>
        /// Under the account source only accounts can be imported, and Confirm is enabled whether
        /// or not the user is signed in. When this radio is unchecked, the panel goes back to the
        /// connect offer.
        /// </summary>
        void OnImportSettingsFreeTo3Click(object sender, EventArgs e)
        {
            bool from = m_rbImportSettingsFromMIVEVO.Checked;
            if (from)
            {
                m_cbImportAccounts.Enabled = true;
                m_cbImportFavorites.Enabled = false;
                m_cbImportUploadRules.Enabled = false;

                ConfirmButton.Enabled = true;

                if(string.IsNullOrEmpty(GeneralOptions.Instance.CBLEMail))
                    ShowYouAreNotSignedIn();
                else
                    ShowYouAreSignedIn();
            }
            else
            {
                ShowConnectOffer();
            }
        }

		/// <summary>
		/// Acts only when checked; unchecking is left to the other radios' handlers.
		/// </summary>
		void OnImportSettingsFreeClick(object sender, EventArgs e)
		{
			if (m_rbImportSettingsFromFreeVersion.Checked)
			{
				m_cbImportAccounts.Enabled = true;
				m_cbImportFavorites.Enabled = true;
				m_cbImportUploadRules.Enabled = true;

				ConfirmButton.Enabled = true;
			}
		}

		
		#endregion

		#region Properties

		/// <summary>
		/// Static, so it can be passed as an Action without holding a reference to the form.
		/// </summary>
		static void Initialization()
		{
			AccountService.GetInstance().SignIn();
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Control names and resource keys come from StringTable methods. The free-version radio
		/// and all three checkboxes start checked. The DialogResult of OK set on ConfirmButton here
		/// is replaced by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportSettings));
			DismissButton = new Button();
			ConfirmButton = new Button();
			TopInfoLabel = new Label();
			BottomInfoLabel = new Label();
			m_rbImportSettingsFromFreeVersion = new RadioButton();
			m_rbImportSettingsFrom = new RadioButton();
			m_tbImportSettingsPath = new TextBox();
			m_buttonAskSettingsPath = new Button();
			m_lblWhatToImport = new Label();
			m_cbImportAccounts = new CheckBox();
			m_cbImportUploadRules = new CheckBox();
			m_cbImportFavorites = new CheckBox();
			m_cmbAccountsMerge = new ComboBox();
			m_cmbUploadRulesMerge = new ComboBox();
			m_cmbFavoritesMerge = new ComboBox();
			m_pnlOptions = new Panel();
			m_rbImportSettingsFromMIVEVO = new RadioButton();
			m_imageAndLabel = new ImageAndLabel();
			m_pnlOptions.SuspendLayout();
			SuspendLayout();

			resources.ApplyResources(DismissButton, StringTable.CachedString266());
			DismissButton.DialogResult = DialogResult.Cancel;
			DismissButton.Name = StringTable.CachedString266();
			DismissButton.UseVisualStyleBackColor = true;

			resources.ApplyResources(ConfirmButton, StringTable.CachedString276());
			ConfirmButton.DialogResult = DialogResult.OK;
			ConfirmButton.Name = StringTable.CachedString276();
			ConfirmButton.UseVisualStyleBackColor = true;
			ConfirmButton.Click += new EventHandler(OnImportClick);

			resources.ApplyResources(TopInfoLabel, StringTable.CachedString164());
			TopInfoLabel.BorderStyle = BorderStyle.Fixed3D;
			TopInfoLabel.Name = StringTable.CachedString164();

			resources.ApplyResources(BottomInfoLabel, StringTable.CachedString120());
			BottomInfoLabel.BorderStyle = BorderStyle.Fixed3D;
			BottomInfoLabel.Name = StringTable.CachedString120();

			resources.ApplyResources(m_rbImportSettingsFromFreeVersion, StringTable.FreeVersionRadioName());
			m_rbImportSettingsFromFreeVersion.Checked = true;
			m_rbImportSettingsFromFreeVersion.Name = StringTable.FreeVersionRadioName();
			m_rbImportSettingsFromFreeVersion.TabStop = true;
			m_rbImportSettingsFromFreeVersion.UseVisualStyleBackColor = true;
			m_rbImportSettingsFromFreeVersion.CheckedChanged += new EventHandler(OnImportSettingsFreeClick);

			resources.ApplyResources(m_rbImportSettingsFrom, StringTable.FileRadioName());
			m_rbImportSettingsFrom.Name = StringTable.FileRadioName();
			m_rbImportSettingsFrom.UseVisualStyleBackColor = true;
			m_rbImportSettingsFrom.CheckedChanged += new EventHandler(OnImportSettingsFileClick);

			resources.ApplyResources(m_tbImportSettingsPath, StringTable.SettingsPathBoxName());
			m_tbImportSettingsPath.Name = StringTable.SettingsPathBoxName();
			m_tbImportSettingsPath.TextChanged += new EventHandler(OnCheckDestination);

			resources.ApplyResources(m_buttonAskSettingsPath, StringTable.AskPathButtonName());
			m_buttonAskSettingsPath.Name = StringTable.AskPathButtonName();
			m_buttonAskSettingsPath.UseVisualStyleBackColor = true;
			m_buttonAskSettingsPath.Click += new EventHandler(OnAskSettingsFile);

			resources.ApplyResources(m_lblWhatToImport, StringTable.CachedString217());
			m_lblWhatToImport.Name = StringTable.CachedString217();

			resources.ApplyResources(m_cbImportAccounts, StringTable.ImportAccountsBoxName());
			m_cbImportAccounts.Checked = true;
			m_cbImportAccounts.CheckState = CheckState.Checked;
			m_cbImportAccounts.Name = StringTable.ImportAccountsBoxName();
			m_cbImportAccounts.UseVisualStyleBackColor = true;
			m_cbImportAccounts.CheckedChanged += new EventHandler(OnImportAccountsClick);
			m_cbImportAccounts.EnabledChanged += new EventHandler(OnImportAccountsClick);

			resources.ApplyResources(m_cbImportUploadRules, StringTable.ImportUploadRulesBoxName());
			m_cbImportUploadRules.Checked = true;
			m_cbImportUploadRules.CheckState = CheckState.Checked;
			m_cbImportUploadRules.Name = StringTable.ImportUploadRulesBoxName();
			m_cbImportUploadRules.UseVisualStyleBackColor = true;
			m_cbImportUploadRules.CheckedChanged += new EventHandler(OnImportUploadRulesCheckedChanged);
			m_cbImportUploadRules.EnabledChanged += new EventHandler(OnImportUploadRulesCheckedChanged);

			resources.ApplyResources(m_cbImportFavorites, StringTable.ImportFavoritesBoxName());
			m_cbImportFavorites.Checked = true;
			m_cbImportFavorites.CheckState = CheckState.Checked;
			m_cbImportFavorites.Name = StringTable.ImportFavoritesBoxName();
			m_cbImportFavorites.UseVisualStyleBackColor = true;
			m_cbImportFavorites.CheckStateChanged += new EventHandler(OnImportFavoritesClick);
			m_cbImportFavorites.EnabledChanged += new EventHandler(OnImportFavoritesClick);

			m_cmbAccountsMerge.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cmbAccountsMerge.FormattingEnabled = true;
			m_cmbAccountsMerge.Items.AddRange(new object[]
			{
				resources.GetString(StringTable.AccountsMergeItem0()),
				resources.GetString(StringTable.AccountsMergeItem1())
			});
			resources.ApplyResources(m_cmbAccountsMerge, StringTable.AccountsMergeComboName());
			m_cmbAccountsMerge.Name = StringTable.AccountsMergeComboName();

			m_cmbUploadRulesMerge.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cmbUploadRulesMerge.FormattingEnabled = true;
			m_cmbUploadRulesMerge.Items.AddRange(new object[]
			{
				resources.GetString(StringTable.UploadRulesMergeItem0()),
				resources.GetString(StringTable.UploadRulesMergeItem1())
			});
			resources.ApplyResources(m_cmbUploadRulesMerge, StringTable.UploadRulesMergeComboName());
			m_cmbUploadRulesMerge.Name = StringTable.UploadRulesMergeComboName();

			m_cmbFavoritesMerge.DropDownStyle = ComboBoxStyle.DropDownList;
			m_cmbFavoritesMerge.FormattingEnabled = true;
			m_cmbFavoritesMerge.Items.AddRange(new object[]
			{
				resources.GetString(StringTable.FavoritesMergeItem0()),
				resources.GetString(StringTable.FavoritesMergeItem1())
			});
			resources.ApplyResources(m_cmbFavoritesMerge, StringTable.FavoritesMergeComboName());
			m_cmbFavoritesMerge.Name = StringTable.FavoritesMergeComboName();

			resources.ApplyResources(m_pnlOptions, StringTable.CachedString126());
			m_pnlOptions.Controls.Add(m_imageAndLabel);
			m_pnlOptions.Name = StringTable.CachedString126();

			resources.ApplyResources(m_rbImportSettingsFromMIVEVO, StringTable.CloudRadioName());
			m_rbImportSettingsFromMIVEVO.Name = StringTable.CloudRadioName();
			m_rbImportSettingsFromMIVEVO.UseVisualStyleBackColor = true;
			m_rbImportSettingsFromMIVEVO.CheckedChanged += new EventHandler(OnImportSettingsFreeTo3Click);

			m_imageAndLabel.SetCaption(StringTable.ConnectOfferCaption());
			resources.ApplyResources(m_imageAndLabel, StringTable.ConnectOfferName());
			m_imageAndLabel.SetIcon(Resources.options);
			m_imageAndLabel.Name = StringTable.ConnectOfferName();

			AcceptButton = ConfirmButton;
			resources.ApplyResources(this, StringTable.CachedString34());
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = DismissButton;
			Controls.Add(m_rbImportSettingsFromMIVEVO);
			Controls.Add(m_pnlOptions);
			Controls.Add(m_cmbFavoritesMerge);
			Controls.Add(m_cmbUploadRulesMerge);
			Controls.Add(m_cmbAccountsMerge);
			Controls.Add(m_cbImportFavorites);
			Controls.Add(m_cbImportUploadRules);
			Controls.Add(m_cbImportAccounts);
			Controls.Add(m_lblWhatToImport);
			Controls.Add(m_buttonAskSettingsPath);
			Controls.Add(m_tbImportSettingsPath);
			Controls.Add(m_rbImportSettingsFrom);
			Controls.Add(m_rbImportSettingsFromFreeVersion);
			Controls.Add(BottomInfoLabel);
			Controls.Add(TopInfoLabel);
			Controls.Add(ConfirmButton);
			Controls.Add(DismissButton);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = StringTable.FormName();
			ShowInTaskbar = false;
			m_pnlOptions.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
