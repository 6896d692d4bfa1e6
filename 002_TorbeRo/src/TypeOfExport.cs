/// <summary>
/// Whether a device shipped across a border comes back (return), stays (permanent) or goes back
/// later (temporary), as customs are told.
/// </summary>
// ReSharper disable once CheckNamespace
public enum TypeOfExport
{
    Return,
    Permanent,
    Temporary
}
