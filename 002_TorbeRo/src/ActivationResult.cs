/// <summary>
/// Error codes of the activation service.
/// </summary>
public enum ActivationResult
{
    Success = 0,
    LicenseNotFound = 1,
    /// <summary>The activation or response code could not be read.</summary>
    InvalidCode = 2,
}
