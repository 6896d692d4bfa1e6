/*
 * Single-select address book dialog for choosing one principal, identified by account ID or
 * canonical user ID. Assigning PrincipalSource adds rows for CloudFront origin access identities.
 * SelectAccount preselects a known key, and SelectedAccountKey reads back the choice. OK is
 * enabled only while a row is selected.
 */
using System;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;


namespace TorbeRo.Explorer.Console.PolicyEditor
{
	public class SelectPrincipal : Dialogs.AddressBookDialog
	{
		private BucketItem2 _principalSource;
		private System.ComponentModel.IContainer components;

		public BucketItem2 PrincipalSource
		{
			get{ return _principalSource;}
			// A null source is stored and adds nothing. Each distribution whose origin access
			// identity yields a client config in the source's region adds an HTTP row keyed by its
			// S3 canonical user ID. The setter appends to the list and never clears it, so
			// assigning twice adds rows again.
			set
			{
				_principalSource = value;
				if(_principalSource == null)
				{
					return;
				}
				string httpCallerReference = string.Empty;
				AddressBookItem httpItem = null;
				if(_principalSource.HasCloudFrontAccessIdentities())
				{
					foreach(CloudFrontDistribution2 distribution in _principalSource.CloudFrontAccessIdentities.Values)
					{
						if(distribution.HasDistributionOriginAccessIdentities())
						{
							distribution.SetDistributionClient(_principalSource.Region);
						}
						if(distribution.HasDistributionOriginAccessIdentity())
						{
							KeyPairCreateResult config = distribution.DistributionAccessIdentity.GetDistributionClientConfig(_principalSource.Region);
							if(config != null)
							{
								httpCallerReference = config.CallerReference;
								AddressBookItem item = new AddressBookItem();
								item.DisplayName = string.Format(Resources.strDistributionOriginAccessIdentityHttp_0,config.CallerReference);
								item.CanonicalID = config.S3CanonicalUserId;
								httpItem = item;
								AddressBook.Items.Add(Dialogs.AddressBookDialog.MakeListItem(item));
							}
						}
					}
				}
				if(_principalSource.StreamingDistributionAccessIdentity != null && _principalSource.StreamingDistributionAccessIdentity.HasDistributionOriginAccessIdentity())
				{
					KeyPairCreateResult streamingConfig = _principalSource.StreamingDistributionAccessIdentity.GetDistributionClientConfig(_principalSource.Region);
					if(streamingConfig != null)
					{
						// httpCallerReference holds only the last HTTP identity found; if the
						// streaming identity shares that caller reference, the existing row is
						// relabeled as serving both rather than adding a second row with the same
						// ID.
						if(httpCallerReference == streamingConfig.CallerReference)
						{
							if(httpItem != null)
							{
								httpItem.DisplayName = string.Format(Resources.strDistributionOriginAccessIdentityBoth_0,streamingConfig.CallerReference);
							}
						}
						else
						{
							AddressBookItem streamingItem = new AddressBookItem();
							streamingItem.DisplayName = string.Format(Resources.strDistributionOriginAccessIdentityStreaming_0,streamingConfig.CallerReference);
							streamingItem.CanonicalID = streamingConfig.S3CanonicalUserId;
							AddressBook.Items.Add(Dialogs.AddressBookDialog.MakeListItem(streamingItem));
						}
					}
				}
			}
		}

		public string SelectedAccountKey
		{
			// Requires at least one selected row, since SelectedItems[0] is read directly; it
			// prefers a non-empty AccountID, then CanonicalID, and otherwise returns an empty
			// string.
			get
			{
				if(!string.IsNullOrEmpty(((AddressBookItem)AddressBook.SelectedItems[0].Tag).AccountID))
				{
					return ((AddressBookItem)AddressBook.SelectedItems[0].Tag).AccountID;
				}
				if(!string.IsNullOrEmpty(((AddressBookItem)AddressBook.SelectedItems[0].Tag).CanonicalID))
				{
					return ((AddressBookItem)AddressBook.SelectedItems[0].Tag).CanonicalID;
				}
				return string.Empty;
			}
		}

		public void SelectAccount(string accountKey)
		{
			// Selects the first row whose AccountID or CanonicalID equals accountKey
			// (case-sensitive) and stops; if nothing matches, the selection is left unchanged.
			foreach(ListViewItem listItem in AddressBook.Items)
			{
				AddressBookItem item = (AddressBookItem)listItem.Tag;
				if(item.AccountID != null && item.AccountID.Equals(accountKey))
				{
					AddressBook.SelectedIndices.Add(listItem.Index);
					break;
				}
				if(item.CanonicalID != null && item.CanonicalID.Equals(accountKey))
				{
					AddressBook.SelectedIndices.Add(listItem.Index);
					break;
				}
			}
		}

		public SelectPrincipal()
		{
			InitializeComponent();
		}

		protected override void HandleSelectionChanged(object sender,EventArgs e)
		{
			base.HandleSelectionChanged(sender,e);
			// The base handler runs first, then OK is tied to whether any row is selected, which
			// keeps SelectedAccountKey from being read with no selection after OK.
			btnOK.Enabled = AddressBook.SelectedItems.Count > 0;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPrincipal));
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(label9,TextData.StringTable.CachedString121());
			AddressBook.MultiSelect = false;
			resources.ApplyResources(btnCancel,TextData.StringTable.CachedString162());
			resources.ApplyResources(btnOK,TextData.StringTable.CachedString163());
			resources.ApplyResources(this,TextData.StringTable.CachedString34());
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = this.btnCancel;
			this.Name = TextData.StringTable.DialogName();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
