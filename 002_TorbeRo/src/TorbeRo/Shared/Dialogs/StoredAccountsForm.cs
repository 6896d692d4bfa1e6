/*
 * Dialog that lists stored cloud accounts, lets the user pick some and exposes the picks through
 * SelectedSettings. Accounts are fetched when the form is first shown, inside a cancelable wait
 * form, and then passed to the embedded StoredAccounts control. The control's Changed event drives
 * the OK button, and its sign-out request is raised again by the form. Which cloud types the
 * control offers is decided by AccountFilter, combining an optional caller predicate with a static
 * whitelist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TorbeRo.Base;
using TorbeRo.Base.WebService;

namespace TorbeRo.Shared.Dialogs {
	public class StoredAccountsForm : BaseDialog {

		public event EventHandler SignOutRequested;

		public Func<CloudType, bool> AccountPredicate { get; set; }

		public StoredAccountsForm() {
			InitializeComponent();
			storedAccounts.ShowCloudTypeFilter(AccountFilter);
			storedAccounts.SignOutRequested += storedAccounts_SignOutRequested;
		}

		/// <summary>
		/// Re-raises with the form as sender so subscribers never see the inner control.
		/// </summary>
		private void storedAccounts_SignOutRequested(object sender, EventArgs e) {
			if(SignOutRequested != null)
				SignOutRequested(this, EventArgs.Empty);
		}

		private void HandleOKButton() {
			btnOK.Enabled = storedAccounts.IsOkEnabled();
		}

		public List<StoredSettings> SelectedSettings {
			get { return storedAccounts.GetSelectedSettings(); }
		}

		/// <summary>
		/// Whitelist of cloud types, keyed by the type itself; consulted only when
		/// UseSupportedStorageTypes is set.
		/// </summary>
		private static Hashtable s_supportedStorageTypes = new Hashtable();
            

		static StoredAccountsForm() {
			s_supportedStorageTypes = new Hashtable();
			var items = new List<CloudType> { CloudType.AmazonS3, CloudType.WindowsAzure };
			items.AddRange(new[] { CloudType.Backblaze, CloudType.GoogleStorage, CloudType.GoogleDrive, CloudType.OneDrive, CloudType.DreamObjects, CloudType.Nirvanix, CloudType.S3PlusSignature, CloudType.S3HttpSignature, CloudType.RackspaceUsCloudFiles, CloudType.RackspaceUkCloudFiles, CloudType.EMCAtmos, CloudType.Ninefold, CloudType.VCloud, CloudType.Connectria, CloudType.Eucalyptus, CloudType.HPCloud, CloudType.NirvanixUsa, CloudType.NirvanixEuropean, CloudType.GoGrid, CloudType.AmazonCloudDrive, CloudType.Promessa, CloudType.Azure, CloudType.Azure_Blob, CloudType.Azure_File, CloudType.Azure_Storage, CloudType.SFTP, CloudType.Drop, CloudType.MyCloud, CloudType.OneDriveForBusiness, CloudType.Box, CloudType.AmazonGlacier, CloudType.SftpNetDrive, CloudType.FtpEldos, CloudType.WasabiUSA, CloudType.WasabiEurope, CloudType.WasabiCanada, CloudType.WasabiInactive, CloudType.YotaStorage, CloudType.AmazonDrive, CloudType.AwsCostSavings, CloudType.pCloudEurope, CloudType.pCloudUSA, CloudType.OpenStack, CloudType.FTP });
			foreach(var cloudType in items) {
				s_supportedStorageTypes.Add(cloudType, cloudType);
			}
		}

		/// <summary>
		/// Static, so setting it changes the filter for every instance of this dialog.
		/// </summary>
		public static bool UseSupportedStorageTypes { get; set; }

		/// <summary>
		/// Both checks must pass: for example with the flag on, a type the predicate accepts but
		/// which is not in the whitelist is hidden.
		/// </summary>
		private bool AccountFilter(CloudType p_cloudType) {
			var b = true;
			if(AccountPredicate != null) {
				b = AccountPredicate(p_cloudType);
			}
			if(UseSupportedStorageTypes) {
				b = b && s_supportedStorageTypes.ContainsKey(p_cloudType);
			}
			return b;
		}

		protected override void OnFormClosing(FormClosingEventArgs e) {
			base.OnFormClosing(e);
			// Clears the shared parent only if this form still owns it, so a parent set later by
			// another form is kept.
			if(ReferenceEquals(MIVEVOAccountForm.DefaultParentWindow, this))
				MIVEVOAccountForm.DefaultParentWindow = null;
		}

		/// <summary>
		/// Makes this form the default parent for account windows while accounts load; if the wait
		/// is cancelled or fails, the form closes without filling the control.
		/// </summary>
		private void FormShown(object sender, EventArgs e) {
			MIVEVOAccountForm.DefaultParentWindow = this;
			StoredSettings[] settings = null;
			Action a = ()=>
				       	{
							// Runs inside the wait form and writes into the captured local read
							// after it returns.
							settings = AccountService.GetInstance().GetAccounts();
				       	};
			storedAccounts.BeforeFirstOpening();
			if(!CancelableWaitForm.ProcessAction(this, a)) {
				Close();
				return;
			}
			storedAccounts.SetSettings(settings);
		}

		private void storedAccounts_Changed(object sender, EventArgs e) {
			HandleOKButton();
		}
		#region Windows Form Designer generated code

		private IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#endregion

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StoredAccountsForm));
			this.storedAccounts = new TorbeRo.Shared.Controls.StoredAccounts();
			this.SuspendLayout();
			//
			// btnCancel
			//
			resources.ApplyResources(this.btnCancel, "btnCancel");
			//
			// btnOK
			//
			resources.ApplyResources(this.btnOK, "btnOK");
			//
			// bottomLine
			//
			resources.ApplyResources(this.bottomLine, "bottomLine");
			//
			// storedAccounts
			//
			resources.ApplyResources(this.storedAccounts, "storedAccounts");
			this.storedAccounts.Name = "storedAccounts";
			this.storedAccounts.Changed += new System.EventHandler(this.storedAccounts_Changed);
			//
			// StoredAccountsForm
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.storedAccounts);
			this.Name = "StoredAccountsForm";
			this.Shown += new System.EventHandler(this.FormShown);
			this.Controls.SetChildIndex(this.storedAccounts, 0);
			this.ResumeLayout(false);

		}

		private TorbeRo.Shared.Controls.StoredAccounts storedAccounts;
	}
}
