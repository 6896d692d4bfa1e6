/*
 * Holds a titled group of checkable name pairs plus a code string, and turns the check marks into
 * selection lists. Every entry in Items is enumerated as a SelectableItem, so the list must hold
 * only that type. A fully checked group is reported as one entry built from Code plus
 * Resources.CapCurrent, and TryCheck accepts that same string to check every item again.
 */
using System;
using System.Collections.Generic;
using TorbeRo.Explorer.Console.Properties;

public class SelectionGroup
{
    private string m_sGroupName;
    private string m_sUserName;
    private List<NamePair> m_sPathInfoCollection;

    public SelectionGroup(string groupName, string userName, List<NamePair> items)
    {
        Title = groupName;
        Items = items;
        Code = userName;
    }

    public string Title
    {
        get { return m_sGroupName; }
        private set { m_sGroupName = value; }
    }

    public string Code
    {
        get { return m_sUserName; }
        private set { m_sUserName = value; }
    }

    public List<NamePair> Items
    {
        get { return m_sPathInfoCollection; }
        private set { m_sPathInfoCollection = value; }
    }

    public List<NamePair> GetSelectedItemsOrDefault()
    {
        var resultCollection = new List<NamePair>();

        foreach (SelectableItem item in Items)
        {
            if (item.IsChecked)
            {
                resultCollection.Add(item);
            }
        }

        // When the checked count equals the total and Code differs from Resources.strUnknown, the
        // list is replaced by one new pair built from Code + CapCurrent. For example, 3 of 3
        // checked gives one entry, while 2 of 3 gives those two items. An empty Items list also
        // counts as all checked here.
        if (resultCollection.Count == Items.Count && !string.Equals(Code, TorbeRo.Explorer.Console.Properties.Resources.strUnknown))
        {
            resultCollection.Clear();
            resultCollection.Add(new NamePair(Code + Resources.CapCurrent));
        }
        return resultCollection;
    }

    /// <summary>
    /// Uses the same filter as GetSelectedItemsOrDefault but never collapses, so a fully checked
    /// group returns every item.
    /// </summary>
    public List<NamePair> GetCheckedItems()
    {
        var resultCollection = new List<NamePair>();

        foreach (SelectableItem item in Items)
        {
            if (item.IsChecked)
            {
                resultCollection.Add(item);
            }
        }
        return resultCollection;
    }

    public bool IsDefault
    {
        get
        {
            return string.Equals(Resources.strCurrentUser, Code);
        }
    }

    /// <summary>
    /// Returns true for an empty list, because no item fails the check.
    /// </summary>
    public bool AllChecked
    {
        get
        {
            foreach (SelectableItem item in Items)
            {
                if (!item.IsChecked)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public void CheckAll()
    {
        foreach (SelectableItem item in Items)
        {
            item.IsChecked = true;
        }
    }

    /// <summary>
    /// Returns false only when no item matches and addIfNotFoun is false. Otherwise something was
    /// checked or added.
    /// </summary>
    public bool TryCheck(NamePair item, bool addIfNotFoun)
    {
        if (string.Equals(Code + Resources.CapCurrent, item.SecondaryName))
        {
            foreach (SelectableItem collectionItem in Items)
            {
                collectionItem.IsChecked = true;
            }
            return true;
        }

        // Only the first item whose SecondaryName is equal (ordinal comparison) gets checked.
        foreach (SelectableItem collectionItem in Items)
        {
            if (string.Equals(collectionItem.SecondaryName, item.SecondaryName))
            {
                collectionItem.IsChecked = true;
                return true;
            }
        }

        if (addIfNotFoun)
        {
            AddEntry(item);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The passed pair is not stored. Its two names and note are copied into a new checked
    /// SelectableItem.
    /// </summary>
    public void AddEntry(NamePair newItem)
    {
        var newSelectableItem = new SelectableItem(newItem.PrimaryName, newItem.SecondaryName, newItem.note);
        newSelectableItem.IsChecked = true;
        Items.Add(newSelectableItem);
    }

    public override string ToString()
    {
        return Title;
    }
}
