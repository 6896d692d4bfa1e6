/// <summary>
/// A tab or pane event: the message is the account's name, the data what changed.
/// </summary>
public delegate void TabEventHandler(object sender, StatusEventArgs e);
