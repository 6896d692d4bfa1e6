/// <summary>
/// A storage item whose contents are counted as they are listed.
/// </summary>
// ReSharper disable once CheckNamespace
public class CountedItem : StorageItem
{
}
