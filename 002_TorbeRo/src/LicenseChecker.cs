using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The licence checks of one product (T): one instance of T answers for the activation, the
/// licence and the trial, each asking the licence services.
/// </summary>
public class LicenseChecker<T> where T : LicenseManager, new()
{
    private static T s_instance;

    public static T GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new T();
        }
        return s_instance;
    }

    public static LicenseManager GetCurrent()
    {
        return GetInstance();
    }

    public static LicenseManager GetActivation()
    {
        return GetInstance();
    }

    public static LicenseHelper GetLicense()
    {
        return GetInstance();
    }

    public static LicenseHelper GetTrialService()
    {
        return GetInstance();
    }

    public static bool IsRegistered()
    {
        return GetInstance().IsActivated;
    }

    public static bool IsActivated()
    {
        return GetInstance().IsActivated;
    }

    /// <summary>
    /// True when the product is activated, so pages of the vendor may be given the licensee.
    /// </summary>
    public static bool g()
    {
        return IsActivated();
    }

    /// <summary>
    /// The product assembly carries a strong-name signature.
    /// </summary>
    public static bool IsProductSigned()
    {
        byte[] publicKey = typeof(T).Assembly.GetName().GetPublicKey();
        return publicKey != null && publicKey.Length > 0;
    }

    public static string ProductName
    {
        get { return GetInstance().GetProductName(); }
    }

    public static string ProductEdition
    {
        get { return GetInstance().GetProductAlias(); }
    }

    public static LicenseHelper License
    {
        get { return GetLicense(); }
    }

    /// <summary>
    /// An activated licence is one of an e-mail and its key.
    /// </summary>
    public static bool IsEmailLicense
    {
        get { return IsActivated(); }
    }

    public static string GetMachineId()
    {
        return GetInstance().GetMachineId();
    }

    public static bool VerifyRegistrationKey(string name, string email, string key)
    {
        return GetInstance().VerifyRegistrationKey(name, email, key);
    }

    public static bool IsValidEmail(string email)
    {
        return LicenseHelper.IsEmailValid(email);
    }

    /// <summary>
    /// The machine details that activation and trial requests carry can be read.
    /// </summary>
    public static bool CheckEnvironment()
    {
        try
        {
            return !string.IsNullOrEmpty(GetInstance().GetMachineId());
        }
        catch (InvalidOperationException)
        {
            return false;
        }
    }

    public static bool Activate(string email, string key, out string message)
    {
        return GetInstance().Activate(email, key, out message);
    }

    public static string GetActivationRequest(string email, string key)
    {
        return GetInstance().GetActivationRequest(email, key);
    }

    public static bool ActivateOffline(string email, string key, string response)
    {
        return GetInstance().ActivateOffline(email, key, response);
    }

    public static string GetBuyUrl()
    {
        return GetInstance().GetBuyPageUrl();
    }

    /// <summary>
    /// Shows product name, version, licence state, support address and home page.
    /// </summary>
    public static void ShowAboutBox(IWin32Window owner)
    {
        T product = GetInstance();
        using (var box = new Form())
        {
            box.Text = "About " + product.GetProductName();
            box.FormBorderStyle = FormBorderStyle.FixedDialog;
            box.StartPosition = FormStartPosition.CenterScreen;
            box.MinimizeBox = box.MaximizeBox = false;
            box.ClientSize = new Size(360, 170);
            var text = new Label { Location = new Point(12, 12), Size = new Size(336, 90) };
            text.Text = string.Join(Environment.NewLine, product.GetProductName(), "Version " + product.GetVersion(), product.GetStatusText(),
                "Support: " + product.GetSupportEmail());
            var home = new LinkLabel { Location = new Point(12, 105), Size = new Size(336, 20), Text = product.GetHomeUrl() };
            home.LinkClicked += (s, e) => BrowserLauncher.Open(product.GetHomeUrl());
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 135) };
            box.Controls.AddRange(new Control[] { text, home, ok });
            box.AcceptButton = ok;
            box.ShowDialog(owner);
        }
    }
}
