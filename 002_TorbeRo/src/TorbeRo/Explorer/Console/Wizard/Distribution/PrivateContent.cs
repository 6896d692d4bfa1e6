/*
 * Shows a wizard step wrapping a private content control, where the user picks an origin access
 * identity and signer settings. LoadDistributions fetches the account's identities, creating one
 * when none exist, and passes them to the control. The properties forward straight to the control,
 * and SummaryText builds a readable summary from them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Properties;

using DefaultAttribute = System.ComponentModel.DefaultValueAttribute;

namespace TorbeRo.Explorer.Console.Wizard.Distribution
{
	public class PrivateContent : TorbeRo.Explorer.Console.Wizard.Base.WizardStep
	{
		private System.ComponentModel.IContainer components;
		protected TorbeRo.Explorer.Console.Controls.PrivateContent ContentView;

		/**
		 * Constructors & Destructors
		 */

		public PrivateContent()
		{
			InitializeComponent();
		}
		
		/**
		 * Public Functions
		 */

		public void LoadDistributions(Bucket owner, BucketItem2 bucket)
		{
			// Stays null if the lookup throws the not-signed-in exception, so the control then
			// receives null identities.
			Dictionary<string, KeyPair> accessIdentities = null;

			// Used only as the comment of a newly created identity; it names the bucket when one
			// is given.
			string comment = (bucket == null) ? Resources.strAutomaticallyGeneratedByTordafenExplorer : string.Format(Resources.strAutomaticallyGeneratedByTordafenExplorerForBucket, bucket.Name);

			try {
				CloudSession session = new CloudSession(owner.GetStorage());

				accessIdentities = session.GetOriginAccessIdentities();
				
				// When the account has none, one is created and added, so after a successful call
				// the list holds at least one identity.
				if(accessIdentities == null || accessIdentities.Count == 0) {
					KeyPairCreateResult identity = session.CreateOriginAccessIdentity(comment);

					ErrorLogger.Info(TextData.StringTable.CreatedIdentityLogFormat(), identity.GetId(), identity.GetComment());
				
					KeyPair newIdentity = new KeyPair();

					newIdentity.SetCanonicalUserId(identity.GetCanonicalUserId());
					newIdentity.SetId(identity.GetId());
					newIdentity.SetComment(identity.GetComment());
					
					if(accessIdentities == null) {
						accessIdentities = new Dictionary<string, KeyPair>();
					}

					accessIdentities.Add(newIdentity.GetId(), newIdentity);
				}

				foreach(KeyPair accessIdentity in accessIdentities.Values) {					
					ErrorLogger.Info(TextData.StringTable.IdentityLogFormat(), accessIdentity.GetId(), accessIdentity.GetComment());
				}
			}
			catch(TorbeRo.S3Client.CloudFront.NotSignedInCloudFrontException notSignedException) {
				ErrorLogger.Error(Resources.strNotSignedUpForCloudFront, notSignedException);
			}
			
			// Runs after the catch as well, so the control is loaded even when the lookup failed.
			ContentView.LoadDistribution(new LoadResult(null, accessIdentities));
		}
	
		/**
		 * Public Properties
		 */
		
		[DefaultAttribute(false)]
		public bool PrivateContentEnabled {
			get {
				return ContentView.IsEnabled;
			}
			set {
				ContentView.IsEnabled = value;
			}
		}
		
		public string GetOriginId()
		{
			return ContentView.GetSelectedKeyName();
		}

		public void SetOriginId(string value)
		{
			ContentView.SetSelectedKeyName(value);
		}

		public bool IsSignedByMe()
		{
			return ContentView.IsSigningRequired();
		}

		public void SetSignedByMe(bool value)
		{
			ContentView.SetRequireSigner(value);
		}
		
		public List<string> GetSigners()
		{
			return ContentView.TrustedSigners;
		}

		public void SetSigners(List<string> value)
		{
			ContentView.TrustedSigners = value;
		}
		
		/// <summary>
		/// The resource format takes the enabled or disabled text as its first argument. When
		/// enabled, an origin id line follows unless the origin is marked current. Then comes a
		/// signers heading if signing by me is required or any trusted signers exist, with each
		/// signer on its own tab-indented line, "me" first. For example, enabled, not current,
		/// signed by me plus signer "A" gives: summary, origin line, heading, tab me, tab A.
		/// </summary>
		public string SummaryText {	
			get {
				string summary = Resources.strPrivateContentSummary;
				
				if(PrivateContentEnabled) {
					summary = string.Format(summary, Resources.strPrivateContentSummaryEnabled) + Environment.NewLine;
				
					if(!IsOriginCurrent()) {
						summary += string.Format(Resources.strPrivateContentSummaryOriginId, GetOriginId());
					}

					if(IsSignedByMe() || GetSigners().Count > 0) {
						summary += Environment.NewLine + Resources.strPrivateContentSummarySigners;
					
						if(IsSignedByMe()) {
							summary += Environment.NewLine + '\t' + Resources.strPrivateContentSummaryMeAsSigner;
						}

						foreach(string signer in GetSigners()) {
							summary += Environment.NewLine + '\t' + signer;
						}
					}
				}
				else {
					summary = string.Format(summary, Resources.strPrivateContentSummaryDisabled);
				}

				return summary;
			}
		}
		
		/// <summary>
		/// "Origin current" is stored as the control's read-only state.
		/// </summary>
		public bool IsOriginCurrent()
		{
			return ContentView.IsReadOnly();
		}

		public void SetOriginCurrent(bool value)
		{
			ContentView.SetReadOnly(value);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrivateContent));
			this.ContentView = new TorbeRo.Explorer.Console.Controls.PrivateContent();
			this.SuspendLayout();
			resources.ApplyResources(this.ContentView, TextData.StringTable.PrivateContentControlName());
			this.ContentView.SetSignerVisibility(false);
			this.ContentView.SetTrustedSignersVisible(false);
			this.ContentView.Name = TextData.StringTable.PrivateContentControlName();
			this.ContentView.SetReadOnly(false);
			resources.ApplyResources(this, TextData.StringTable.CachedString34());
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ContentView);
			this.Name = TextData.StringTable.PrivateContentStepName();
			this.ResumeLayout(false);
		}
	}
}
