/*
 * Supplies product details to the license base class: the product id, alias and buy page come from
 * OptionsFactory, the help and home links from the string table, and the version from the running
 * assembly. License files sit in a machine-wide folder under CommonApplicationData. ReleaseLicense
 * asks the user to confirm, releases through the base class, and clears the local license data
 * when the release succeeds or the license is not found. Other results and exceptions are logged
 * and shown in a message box. SaveLicense writes both keys into the shared LicenseData before
 * saving it and the settings.
 */
using System;
using System.Windows;
using TorbeRo.Explorer.Console.Options;
using TorbeRo.Explorer.Console.Controls;
using TorbeRo.Explorer.Console.Properties;

public class ActivationProduct : LicenseManager
{
	public override LicenseBase GetLicenseData()
    {
        return LicenseData.Instance;
    }
    
    public override string GetProductId()
    {
        return OptionsFactory.ProductID;
    }
    
    public override string GetVersion()
    {
        return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
    
    public override string GetSupportEmail()
    {
        return OptionsFactory.Factory.Constants.SupportEmail;
    }
    
    public override string GetProductAlias()
    {
        return OptionsFactory.ProductAlias;
    }
    
    public override string GetHelpUrl()
    {
        return TextData.StringTable.HelpUrl();
    }
    
    public override string GetHomeUrl()
    {
        return TextData.StringTable.HomeUrl();
    }    	
    
    public override string GetBuyPageUrl()
    {
        return OptionsFactory.BuyPage;
    }
    
    protected override string GetDataFolder()
    {
		// The result is CommonApplicationData, then ProductNameInternal, then the license folder
		// name, so every user account on the machine shares one license folder.
		String licenseFileFolder = PathHelper.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), OptionsFactory.ProductNameInternal);
        
		licenseFileFolder = PathHelper.Combine(licenseFileFolder, TextData.StringTable.LicenseFolderName());
		
		return licenseFileFolder;
    }
    
    public override bool IsActivated
    {
        get { return base.IsActivated; }
    }
    
    public override bool CanActivate
    {
        get { return true; }
    }

    public void ReleaseLicense(System.Windows.Forms.IWin32Window window)
    {
        // Without an activation the method only logs and returns, and the user is never asked to
        // confirm.
        if (!IsActivated)
        {
            ErrorLogger.Error7(TextData.StringTable.NotActivatedMessage());
            return;
        }
        if (System.Windows.Forms.MessageBox.Show(window, Resources.strReleaseLicenseMessage2, Resources.strReleasingLicenseCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
        {
            try
            {
                // The user email is logged, and a fixed "***" stands where the key would go.
                ErrorLogger.Error4(TextData.StringTable.ReleasingLicenseMessage(), LicenseData.Instance.UserEmail, "***");
                ActivationResult releaseResult = base.ReleaseActivation();
                // LicenseNotFound is handled like Success: it is logged as a warning, and the
                // local license is removed as well.
                if (releaseResult == ActivationResult.Success || releaseResult == ActivationResult.LicenseNotFound)
                {
                    if (releaseResult == ActivationResult.LicenseNotFound)
                    {
                        ErrorLogger.Warn5(TextData.StringTable.ReleaseWarningMessage(), releaseResult);
                    }
                    LicenseData.RemoveLicense();
                    ErrorLogger.Error7(TextData.StringTable.LicenseReleasedMessage());
                }
                else
                {
                    ErrorLogger.Error5(TextData.StringTable.ReleaseFailedMessage(), releaseResult);
                    // The support address is formatted into the error text, so the user gets a
                    // contact when the release fails.
                    System.Windows.Forms.MessageBox.Show(window, string.Format(Resources.strReleasingLicenseError, GetSupportEmail()), Resources.strReleasingLicenseCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error6(TextData.StringTable.ReleaseErrorMessage(), ex);
                System.Windows.Forms.MessageBox.Show(window, ex.Message, Resources.strReleasingLicenseCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
    }
    
    /// <summary>
    /// apiKey is stored as UserEmail and secretKey as ActivateKey, and the license data is saved
    /// before the settings are saved.
    /// </summary>
    public override void SaveLicense(string apiKey, string secretKey)
    {
        LicenseData.Instance.UserEmail = apiKey;
        LicenseData.Instance.ActivateKey = secretKey;
        LicenseData.Instance.Save();
        OptionsFactory.Factory.SaveSettings(false);
    }
}
