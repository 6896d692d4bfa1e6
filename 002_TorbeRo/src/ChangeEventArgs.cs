using System;

/// <summary>
/// What changed or was chosen, for an ItemChangedHandler.
/// </summary>
public class ChangeEventArgs : EventArgs
{
    public ChangeEventArgs(object item)
    {
        Item = item;
    }

    public object Item { get; private set; }
}
