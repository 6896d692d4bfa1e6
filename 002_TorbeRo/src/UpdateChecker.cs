/*
 * Checks for a newer product version on a BackgroundWorker. CheckForUpdates sets isAutoupdate and
 * builds checkForUpdateForm, then starts the worker; for a user-started check it also shows that
 * form modally until the worker sets its DialogResult. The worker asks the ProductInformation web
 * service for the latest version and compares it with the executing assembly's version. It then
 * reports the result to consoleForm.qU and may show the NewVersion dialog and open the upgrade
 * page. The worker thread reads isAutoupdate and checkForUpdateForm, and all UI work is marshalled
 * to consoleForm's thread.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Base.WebService;
using TorbeRo.Explorer.Console;
using TorbeRo.Explorer.Console.Dialogs;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Properties;
using TorbeRo.Shared.Dialogs;
using TextData;

/// <summary>
/// Provides a control for an update checking functionality.
/// </summary>
public class UpdateChecker
{
	private readonly ConsoleForm consoleForm;
	private ErrorForm checkForUpdateForm;
	private bool isAutoupdate;
	private BackgroundWorker m_CheckerLoader;

	/// <summary>
	/// Initializes a new instance of the UpdateChecker class.
	/// </summary>
	/// <param name="form">The form.</param>
	public UpdateChecker(ConsoleForm form)
	{
		form.qU.B(new EventHandler(this.AboutNewVersionMenuItemClick));
		this.consoleForm = form;
	}

	/// <summary>
	/// Checks for update.
	/// </summary>
	/// <param name="isAutoUpdate">A flag which indicates whether to find the newest version in background.</param>
	public void CheckForUpdates(bool isAutoUpdate)
	{
		// A second call during a running check returns at once, so the worker never sees
		// isAutoupdate or checkForUpdateForm replaced mid-run.
		if (this.GetWorker().IsBusy)
		{
			return;
		}

		// if the checking is made by a user, we'll show progress bar
		this.isAutoupdate = isAutoUpdate;

		this.checkForUpdateForm = new ErrorForm();
		this.checkForUpdateForm.Picture = Resources.checkingForUpdate;
		this.checkForUpdateForm.MessageText = Resources.strCheckingForUpdate;
		this.checkForUpdateForm.ShowProgressBar = true;
		this.checkForUpdateForm.ShowDetailsButton = false;
		this.checkForUpdateForm.ShowCloseButton = false;
		this.checkForUpdateForm.AbortButtonText = Resources.strCancel;
		this.checkForUpdateForm.CloseButtonText = Resources.strClose;
		this.checkForUpdateForm.CenterAbortButton();
		// Both fields must already be set here, because the worker reads them as soon as it
		// starts.
		this.GetWorker().RunWorkerAsync();

		if (this.isAutoupdate)
		{
			return;
		}

		// Blocks until the worker sets Yes or No, or until the user leaves through the abort or
		// close button; those other results fall through with no message.
		DialogResult result = this.checkForUpdateForm.ShowDialog(this.consoleForm);
		this.checkForUpdateForm.Dispose();
		switch (result)
		{
			case DialogResult.Yes:
				return;
			case DialogResult.No:
				MessageBox.Show(this.consoleForm, Resources.strNoNewVersions, this.consoleForm.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
		}
	}

	#region Private methods

	private void ShowHelpUpgradeURL()
	{
		var url = ConsoleForm.a();
		// The product ID is escaped so it can be used as a query value.
		url += AppStrings.StringTable.aCi() + Uri.EscapeDataString(OptionsFactory.ProductID);

		// The name and email are appended only when g() returns true, and each is escaped like the
		// product ID.
		if (LicenseChecker<ActivationProduct>.g())
		{
			var name = LicenseData.Instance.UserName;
			var email = LicenseData.Instance.UserEmail;

			url += "&name=" + Uri.EscapeDataString(name);
			url += "&e=" + Uri.EscapeDataString(email);
		}

		BrowserLauncher.Open(url);
	}

	/// <summary>
	/// Runs on the worker thread, so every touch of a form below goes through Invoke.
	/// </summary>
	private void OnCheckingVersionProcess(object sender, DoWorkEventArgs e)
	{
		bool newerVersion = false;
		string latestVersion;
		string descriptions = null;
		bool forceShowDialog;

		try
		{
			using (var productsWebService = new ProductInformation())
			{
				var pi = productsWebService.GetProductInformation2(
						OptionsFactory.ProductID,
						OptionsFactory.ProductAlias,
						Assembly.GetExecutingAssembly().GetName().Version.ToString(),
						LicenseData.Instance.UserEmail,
						LicenseData.Instance.UserName,
						string.Empty,
						string.Empty);

				latestVersion = pi.Version;

				if (!string.IsNullOrEmpty(latestVersion))
				{
					Version thisVersion = Assembly.GetExecutingAssembly().GetName().Version;
					Version newestVersion = new Version(latestVersion);
					newerVersion = newestVersion > thisVersion;
				}

				descriptions = pi.Descriptions;

				forceShowDialog = pi.ForceCheckForUpdate;
			}
		}
		catch (Exception ex)
		{
			// Failures during an automatic check are silent. In a manual check the dialog becomes
			// an error view and stays open, because no DialogResult is set on this path.
			if (!this.isAutoupdate)
			{
				if (this.consoleForm.InvokeRequired)
				{
					this.consoleForm.Invoke(new MethodInvoker(delegate
					{
						this.checkForUpdateForm.Picture = Resources.error;
						this.checkForUpdateForm.ShowProgressBar = false;
						this.checkForUpdateForm.ShowDetailsButton = true;
						this.checkForUpdateForm.ShowCloseButton = true;
						this.checkForUpdateForm.ShowAbortButton = false;
						// The inner exception, when present, is passed on as the detail.
						this.checkForUpdateForm.SetException(ex.Message, ex.InnerException == null ? ex : ex.InnerException);
					}));
				}
				else
				{
					this.checkForUpdateForm.Picture = Resources.error;
					this.checkForUpdateForm.ShowProgressBar = false;
					this.checkForUpdateForm.ShowDetailsButton = true;
					this.checkForUpdateForm.ShowCloseButton = true;
					this.checkForUpdateForm.ShowAbortButton = false;
					this.checkForUpdateForm.SetException(ex.Message, ex.InnerException == null ? ex : ex.InnerException);
				}
			}

			return;
		}

		// qU receives the descriptions and true only when the server forces the check and the
		// version is newer.
		if (forceShowDialog && newerVersion)
		{
			this.consoleForm.qU.A(descriptions);
			this.consoleForm.qU.a(true);
		}
		else
		{
			this.consoleForm.qU.a(false);
		}

		if (!this.isAutoupdate)
		{
			// Setting DialogResult closes the modal dialog opened by CheckForUpdates, on the window's
			// thread like the other UI work here.
			this.consoleForm.Invoke(new MethodInvoker(delegate
			{
				this.checkForUpdateForm.DialogResult = newerVersion ? DialogResult.Yes : DialogResult.No;
			}));
		}

		if (!newerVersion)
		{
			return;
		}

		if ((forceShowDialog && (OptionsFactory.Factory.Serializer.GeneralOptions.ShowNewVersionDialog || !latestVersion.Equals(OptionsFactory.Factory.Serializer.GeneralOptions.LastAcceptedVersion))) || !this.isAutoupdate)
		{
			bool noMoreAsk = false;
			DialogResult dr = DialogResult.None;

			if (this.consoleForm.InvokeRequired)
			{
				this.consoleForm.Invoke(new MethodInvoker(delegate
				{
					dr = NewVersion.A(this.consoleForm, this.isAutoupdate, out noMoreAsk, descriptions);
				}));
			}
			else
			{
				dr = NewVersion.A(this.consoleForm, this.isAutoupdate, out noMoreAsk, descriptions);
			}

			if (dr == DialogResult.Yes)
			{
				this.ShowHelpUpgradeURL();
			}

			// Only automatic checks save the opt-out, and they record latestVersion when the user
			// asks not to be asked again.
			if (this.isAutoupdate)
			{
				OptionsFactory.Factory.Serializer.GeneralOptions.ShowNewVersionDialog = !noMoreAsk;

				if (noMoreAsk)
				{
					OptionsFactory.Factory.Serializer.GeneralOptions.LastAcceptedVersion = latestVersion;
				}

				OptionsFactory.Factory.SaveSettings(false);
			}
		}
	}

	private void AboutNewVersionMenuItemClick(object sender, EventArgs e)
	{
		this.ShowHelpUpgradeURL();
	}

	/// <summary>
	/// Gets the background worker that checks for a newer version.
	/// </summary>
	/// <returns>The background worker.</returns>
	protected BackgroundWorker GetWorker()
	{
		// Created once, so DoWork is attached only once across repeated checks.
		if (this.m_CheckerLoader == null)
		{
			this.m_CheckerLoader = new BackgroundWorker();
			this.m_CheckerLoader.DoWork += this.OnCheckingVersionProcess;
		}

		return this.m_CheckerLoader;
	}

	#endregion Private methods
}
