/// <summary>
/// What a generated object link is for: a download (the browser saves the object) or sharing (it
/// shows it).
/// </summary>
// ReSharper disable once CheckNamespace
public enum UrlType
{
    Download,
    Shared
}
