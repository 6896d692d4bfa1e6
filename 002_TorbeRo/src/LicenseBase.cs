/// <summary>
/// What the user entered to license the product. Holding it registers nothing: only the
/// activation service decides whether e-mail and key are activated.
/// </summary>
public abstract class LicenseBase
{
    public string UserName { get; set; }

    public string UserEmail { get; set; }

    public string ActivateKey { get; set; }

    public string RegisterKey { get; set; }

    public abstract void Save();
}
