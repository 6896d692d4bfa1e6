/// <summary>
/// Wraps item data so its text form is the display name BrowserLauncher gives for it.
/// </summary>
internal class ItemLabel
{
  public ItemData data;

  public ItemLabel(ItemData data)
  {
    this.data = data;
  }

  public override string ToString()
  {
    return BrowserLauncher.GetDisplayName(data);
  }
}
