/// <summary>
/// Declares standalone enumerations for transfer choices, toggles, priority, alignment, column
/// width units, border style and severity, each numbering its members from 0 so a
/// default-initialised field holds the first member.
/// </summary>
public enum TransferOption
{
    Default = 0,
    Overwrite = 1,
    Skip = 2,
    Rename = 3,
    Merge = 4,
    Replace = 5,
    Ignore = 6,
    Prompt = 7,
    KeepNewer = 8,
    KeepBoth = 9,
    Verify = 10,
    Resume = 11,
    Restart = 12,
    Cancel = 13,
    Retry = 14,
}

public enum ToggleState
{
    Disabled = 0,
    Enabled = 1,
}

/// <summary>
/// Values rise from Idle 0 to Critical 6, so integer comparison orders priorities.
/// </summary>
public enum Priority
{
    Idle = 0,
    Lowest = 1,
    Low = 2,
    Normal = 3,
    AboveNormal = 4,
    High = 5,
    Critical = 6,
}

public enum Alignment
{
    Left = 0,
    Center = 1,
    Right = 2,
}

public enum ColumnWidth
{
    Auto = 0,
    Fixed = 1,
    Percent = 2,
    Pixel = 3,
    Star = 4,
    Em = 5,
    Points = 6,
    Inches = 7,
    Centimeters = 8,
    Millimeters = 9,
}

public enum BorderStyle2
{
    Solid = 0,
    Dashed = 1,
    Dotted = 2,
    Double = 3,
}

public enum Severity
{
    Debug = 0,
    Info = 1,
    Warning = 2,
    Error = 3,
    Fatal = 4,
    Custom = 5,
}
