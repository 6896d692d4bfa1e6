using System;
using System.Collections.Generic;
using TorbeRo.Client.IO;
using System.Windows.Forms;
using TextData;

/// <summary>
/// Orders storage items for a list view by the column named in sortKey, then applies the sort
/// direction.
/// </summary>
public class SortComparer : System.Collections.IComparer {
	protected string sortKey;
	protected SortOrder sortDirection;

	public SortComparer()
		: this(StringTable.CachedString2545(), SortOrder.Ascending) {
	}

	public SortComparer(string sortKey, SortOrder sortDirection) {
		this.sortKey = sortKey;
		this.sortDirection = sortDirection;
	}

	/// <summary>
	///  Sorts the items by the set sort key and the set sort order
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	public virtual int Compare(Object x, Object y) {
		int ret;

		// Both arguments must be StorageItem or null, or the cast throws.
		var item1 = (StorageItem)x;
		var item2 = (StorageItem)y;

		if (sortKey == StringTable.CachedString2545()) {
			ret = CompareByType(item1, item2);
		} else if (sortKey == StringTable.CachedString2546()) {
			ret = CompareBySize(item1, item2);
		} else if (sortKey == StringTable.CachedString2547()) {
			ret = CompareByDate(item1, item2);
		} else if (sortKey == StringTable.CachedString2548()) {
			ret = CompareByExtension(item1, item2);
		} else if (sortKey == StringTable.CachedString1842()) {
			ret = CompareByCount(item1, item2);
		} else {
			// Unknown keys fall back to comparing the display text.
			ret = string.Compare(item1.ToString(), item2.ToString());
		}

		// Return the ret times the sort order. The negated ret will correctly
		// sort in descending order.
		if (sortDirection == SortOrder.Ascending) {
			return ret;
		} else if (sortDirection == SortOrder.Descending) {
			return -ret;
		} else {
			// Any direction other than Ascending or Descending makes all items compare equal,
			// which leaves the order to the sort routine.
			return 0;
		}
	}

	/// <summary>
	/// Gets or sets the sort column.
	/// </summary>
	/// <value>The sort column.</value>
	public string SortKey {
		get { return this.sortKey; }
		set { this.sortKey = value; }
	}

	/// <summary>
	/// Gets or sets the sort order.
	/// </summary>
	/// <value>The sort order.</value>
	public SortOrder SortDirection {
		get { return this.sortDirection; }
		set { this.sortDirection = value; }
	}

	/// <summary>
	/// Compares the item types first, then the item keys.
	/// </summary>
	/// <param name="x">The item1.</param>
	/// <param name="y">The item2.</param>
	/// <returns></returns>
	protected static int CompareByType(StorageItem x, StorageItem y) {
		// Null items sort before non-null ones.
		if (x == null && y == null) {
			return 0;
		} else if (x == null) {
			return -1;
		} else if (y == null) {
			return 1;
		} else if (x.ItemType != y.ItemType) {
			// Types compare in reverse numeric order (see CompareIntegers), so a higher type value
			// comes first in ascending order.
			return CompareIntegers((int)x.ItemType, (int)y.ItemType);
		} else {
			return ArrayUtils.CompareStrings(x.Key, y.Key);
		}
	}

	/// <summary>
	/// Compares the item counts.
	/// </summary>
	/// <param name="x">The item1.</param>
	/// <param name="y">The item2.</param>
	/// <returns></returns>
	private static int CompareByCount(StorageItem x, StorageItem y) {
		// Items that are not CountedItem count as 0, so they sort with empty ones.
		int x_count = GetCount(x);
		int y_count = GetCount(y);

		if (x_count > y_count) {
			return 1;
		} else if (x_count < y_count) {
			return -1;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Compares the item size.
	/// </summary>
	/// <param name="x">The item1.</param>
	/// <param name="y">The item2.</param>
	/// <returns></returns>
	protected static int CompareBySize(StorageItem x, StorageItem y) {
		if (x == null && y == null) {
			return 0;
		} else if (x == null) {
			return -1;
		} else if (y == null) {
			return 1;
		}

		long l1 = GetSize(x);
		long l2 = GetSize(y);

		if (l1 > l2) {
			return 1;
		} else if (l1 < l2) {
			return -1;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Compares two counts in reverse order.
	/// </summary>
	/// <param name="count1">The count1.</param>
	/// <param name="count2">The count2.</param>
	/// <returns></returns>
	protected static int CompareIntegers(int count1, int count2) {
		// Reversed on purpose: for 2 and 5 this returns 3, putting the larger value first. Fine
		// for enum values; very large values of opposite sign could overflow.
		return count2 - count1;
	}

	/// <summary>
	/// Gets the item size.
	/// </summary>
	/// <param name="x">The item.</param>
	/// <returns></returns>
	private static long GetSize(StorageItem x) {
		// Only files and buckets have a size; any other item counts as 0.
		if (x.ItemType == ObjectType.File) {
			return ((FileItem2)x).UsageSize;
		} else if (x is BucketItem) {
			return (x as BucketItem).UsageSize;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Gets the item count.
	/// </summary>
	/// <param name="x">The item.</param>
	/// <returns></returns>
	private static int GetCount(StorageItem x) {
		if (x is CountedItem) {
			return (x as CountedItem).HostedElementsCount;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Compares the item dates.
	/// </summary>
	/// <param name="x">The item1.</param>
	/// <param name="y">The item2.</param>
	/// <returns></returns>
	protected static int CompareByDate(StorageItem x, StorageItem y) {
		// Unlike the other comparers this does not check for null.
		return (DateTime.Compare(x.TimeStamp, y.TimeStamp));
	}

	/// <summary>
	/// Compares the extensions.
	/// </summary>
	/// <param name="x">The item1.</param>
	/// <param name="y">The item2.</param>
	/// <returns></returns>
	private static int CompareByExtension(StorageItem x, StorageItem y) {
		return string.Compare(BrowserLauncher.GetExtension(x), BrowserLauncher.GetExtension(y));
	}
}

/// <summary>
/// Sorts a list of folders and the files inside them, so each file stays grouped under its folder
/// whatever the sort key.
/// </summary>
public class FileSortComparer : SortComparer {
	public FileSortComparer()
		: base(StringTable.CachedString2549(), SortOrder.Ascending) {
	}

	/// <summary>
	/// Compares the specified items.
	/// </summary>
	/// <param name="x">The item1.</param>
	/// <param name="y">The item2.</param>
	/// <returns></returns>
	public override int Compare(object x, object y) {
		int ret = 0;

		// A folder and a file from another folder are ordered by comparing the folder with the
		// file's parent folder, which keeps files next to their parent.
		if (x is FolderItem && y is FileItem) {
			FolderItem p = (FolderItem)x;
			FileItem f = (FileItem)y;

			// Returns directly, so the direction is not applied and a folder stays above its files
			// even in descending order.
			if (p.IsEqual(f.ActingCloudPath)) { // a folder stays above its own files
				return -1;
			} else {
				return Compare(p, f.ActingCloudPath);
			}
		}
		else if (x is FileItem && y is FolderItem) {
			FileItem f = (FileItem)x;
			FolderItem p = (FolderItem)y;

			if (p.IsEqual(f.ActingCloudPath)) { // a folder stays above its own files
				return 1;
			} else {
				return Compare(f.ActingCloudPath, p);
			}
		}
		else if (x is FolderItem && y is FolderItem) {
			FolderItem first = (FolderItem)x;
			FolderItem second = (FolderItem)y;

			// The upper (parent) entry always comes first and is not affected by the direction.
			if (first.IsUpper && second.IsUpper) {
				return 0;
			}
			else if (first.IsUpper) {
				return -1;
			}
			else if(second.IsUpper) {
				return 1; 
			}
			ret = string.Compare(first.Name, second.Name);
		}
		else if (x is FileItem && y is FileItem) {
			FileItem f1 = (FileItem)x;
			FileItem f2 = (FileItem)y;

			// Files from different folders are ordered by their folders, so sorting by a column
			// only reorders files within one folder.
			if (!f1.ActingCloudPath.IsEqual(f2.ActingCloudPath)) {
				return Compare(f1.ActingCloudPath, f2.ActingCloudPath);
			}

			// Each column pair picks either the source or the target side of the item.
			if (sortKey == StringTable.CachedString2549()) {
				ret = CompareByType(f1.Source.Item, f2.Source.Item);
			}
			else if (sortKey == StringTable.CachedString2545()) {
				ret = CompareByType(f1.Target.Item, f2.Target.Item);
			}
			else if (sortKey == StringTable.CachedString2550()) {
				ret = CompareBySize(f1.Source.Item, f2.Source.Item);
			}
			else if (sortKey == StringTable.CachedString2546()) {
				ret = CompareBySize(f1.Target.Item, f2.Target.Item);
			}
			else if (sortKey == StringTable.CachedString2551() || sortKey == StringTable.CachedString2552()) {
				ret = CompareTimestamps(f1.Source, f2.Source);
			}
			else if (sortKey == StringTable.CachedString2547() || sortKey == StringTable.CachedString2553()) {
				ret = CompareTimestamps(f1.Target, f2.Target);
			}
			else if (sortKey == StringTable.CachedString45() || sortKey == StringTable.CachedString1709()) {
				// State uses the reversed integer comparison, like type.
				ret = CompareIntegers((int)f1.State, (int)f2.State);
			}
			else {
				ret = string.Compare(f1.ToString(), f2.ToString());
			}
		}

		// Return the ret times the sort order. The negated ret will correctly
		// sort in descending order.
		if (sortDirection == SortOrder.Ascending) {
			return ret;
		} else if (sortDirection == SortOrder.Descending) {
			return -ret;
		} else {
			return 0;
		}
	}

	/// <summary>
	/// Compares the dates, with missing dates first.
	/// </summary>
	/// <param name="x">The item1.</param>
	/// <param name="y">The item2.</param>
	/// <returns></returns>
	private static int CompareTimestamps(TimestampedItem x, TimestampedItem y) {
		// An entry that does not exist sorts before one that does, in ascending order.
		if (!x.Exists && !y.Exists) {
			return 0;
		} else if (!x.Exists) {
			return -1;
		} else if (!y.Exists) {
			return 1;
		} else {
			return DateTime.Compare(x.Date, y.Date);
		}
	}
}
