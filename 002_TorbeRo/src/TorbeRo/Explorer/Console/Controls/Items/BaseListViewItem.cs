/*
 * Builds ListView rows for storage items. CreateItem picks an image index from the item's type and
 * state, formats size and last-modified text, and pads or trims those values to the column count
 * with FillSubitems. It then constructs a base row or a Glacier subclass. Init stores the item in
 * Tag, and the subclass overrides overwrite individual columns with their own values.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TorbeRo.Client.IO;
using TorbeRo.Explorer.Console.Properties;

namespace TorbeRo.Explorer.Console.Controls.Items
{
  [Obfuscation]
  public class BaseListViewItem : ListViewItem
  {
    protected StorageItem m_ioBase;

    protected int m_numberOfColumns;

    public BaseListViewItem ( string[] subItems, int imageIndex )
      : base(subItems, imageIndex)
		{}

    public virtual void Init(StorageItem ioBase, int numberOfColumns)
    {
      m_ioBase = ioBase;
      m_numberOfColumns = numberOfColumns;
      Tag = m_ioBase;
    }

    public static ListViewItem CreateItem ( StorageItem itemSource, int numberOfColumns )
    {
      int imageIndex = GetImageIndex(itemSource);

      string size;
      if ( itemSource.ItemType == ObjectType.File)
      {
        try
        {
          size = ArrayUtils.FormatBytesToString(((FileItem2)itemSource).Size, 3, 1);
        }
        catch ( System.Exception x)
        {
          // A failed size lookup is logged and the column is left blank, so the row is still
          // created.
          ErrorLogger.ErrorWithException(string.Format("Failed to get size for file {0}", itemSource), x);
          size = string.Empty;
        }
      }
      else
      {
        size = string.Empty;
      }

	    var itemDate = itemSource.TimeStamp;
			// DateTime.MinValue marks an item with no timestamp and leaves the column blank.
			string lastModified = itemDate.Equals(DateTime.MinValue) ? string.Empty : itemSource.TimeStamp.ToLocalTime().ToString();

      // Column order is name, size, last modified, extension, then the GetIcon text; FillSubitems
      // fits these five values to numberOfColumns.
      var subitems = FillSubitems(new[] { itemSource.Name, size, lastModified, 
					BrowserLauncher.GetExtension(itemSource), 
					BrowserLauncher.GetIcon(itemSource)}, numberOfColumns);
      
      var lvi = new BaseListViewItem(subitems, imageIndex);
      if (itemSource is BucketItem)
      {
        lvi = new GlacierVaultItem(subitems, imageIndex);
      }
      else if (itemSource is GlacierArchive)
      {
        lvi = new GlacierArchiveItem(subitems, imageIndex);
      }
      // Init runs after the concrete type is chosen, so the override for that type fills its
      // columns.
      lvi.Init(itemSource, numberOfColumns);

			var fileWithSkippedAttribye = itemSource as CountedItem;
			// Counted items that report Skipped are shown in gray text.
			if (fileWithSkippedAttribye != null && fileWithSkippedAttribye.Skipped())
			{
				lvi.ForeColor = Color.Gray;
			}
      return lvi;
    }

    protected static int GetImageIndex ( StorageItem item )
    {
      int imageIndex;
      switch (item.ItemType)
      {
        case ObjectType.File:
          imageIndex = IconHelper.FileImageIndex(item.Name);
          break;
        case ObjectType.Container:
        case ObjectType.Bucket:
          // Containers and buckets start at 3, and only BucketItem2 items change it. Requester
          // pays alone gives 21. A public bucket gets 19 or 14 with a static site and 20 or 8
          // without, the first of each pair when requester pays. A non-public bucket with a static
          // site gets 18 or 13. For example, a public bucket with requester pays and no static
          // site gets 20.
          imageIndex = 3;
          var useS = item as BucketItem2;
          if (useS != null)
          {
            var requesterPays = useS.GeneralUserOptions().IsS3RequesterPaysEnabled(useS.Path);
            if (requesterPays)
            {
							imageIndex = 21;
            }

            var isPublic = useS.IsPublic();
            var hasStaticSite = useS.HasStaticWebSite();
           
            if (isPublic)
            {
              if (hasStaticSite)
              {
								imageIndex = requesterPays ? 19 : 14;
              }
              else
              {
								imageIndex = requesterPays ? 20 : 8;
              }
            }
            else if (hasStaticSite)
            {
							imageIndex = requesterPays ? 18 : 13;
            }
          }
          break;
        case ObjectType.BlobBlock:
          {
            // Block blobs that are not IShellFolder stay at 0; others map by storage tier, with 4
            // for any tier not listed.
            imageIndex = 0;
            var b = item as IShellFolder;
            if (b != null)
            {
              switch (b.AzureStorageType())
              {
                case StorageTier.Premium:
                  imageIndex = 15;
                  break;
                case StorageTier.Cool:
                  imageIndex = 16;
                  break;
                case StorageTier.Archive:
                  imageIndex = 17;
                  break;
                default:
                  imageIndex = 4;
                  break;
              }
            }
            break;
          }
        case ObjectType.BlobPage:
        case ObjectType.BlobAppend:
          imageIndex = 1;
          break;
        case ObjectType.Pseudofolder:
          // Assumes every pseudofolder is a Bucket; the cast throws for any other type.
          imageIndex = ((Bucket)item).IsHiddenObject() ? 7 : 6;
          break;
        default:
          imageIndex = 0;
          break;
      }
      return imageIndex;
    }

    public static string[] FillSubitems(string[] subitems, int numberOfColumns)
    {
      // The result always has exactly numberOfColumns entries. With five values and three columns
      // the last two are dropped; with seven columns two empty strings are appended.
      var returnValue = new string[numberOfColumns];
      int i;
      for (i = 0; i < System.Math.Min(subitems.Length, returnValue.Length); i++)
      {
        returnValue[i] = subitems[i];
      }

      if (i < returnValue.Length)
      {
        for (int j = i; j < returnValue.Length; j++)
        {
          returnValue[j] = string.Empty;
        }
      }
      return returnValue;
    }
  }

  [Obfuscation]
  public class AzureFileItem : BaseListViewItem
  {
    public AzureFileItem(string[] subItems, int imageIndex)
      : base(subItems, imageIndex)
    {
    }

    public override void Init(StorageItem ioBase, int numberOfColumns)
    {
      base.Init(ioBase, numberOfColumns);
      // The cast throws if the item is not an AzureBlobItem. Column 4 is written only when the row
      // has at least five columns.
      var azureFile = (AzureBlobItem)ioBase;
      var blobType = azureFile.BlobType();
      string blobTypeText;
      switch (blobType)
      {
        case TorbeRo.AzureClient.Azure.BlobType.PageBlob:
          blobTypeText = Resources.strBlobTypePage;
          break;
        case TorbeRo.AzureClient.Azure.BlobType.BlockBlob:
          blobTypeText = Resources.strBlobTypeBlock;
          break;
        case TorbeRo.AzureClient.Azure.BlobType.AppendBlob:
          blobTypeText = Resources.strBlobTypeAppend;
          break;
        default:
          blobTypeText = string.Empty;
          break;
      }

      if (this.SubItems.Count > 4)
        this.SubItems[4].Text = blobTypeText;
    }
  }

  [Obfuscation]
  public class GlacierArchiveItem : BaseListViewItem
  {
    public GlacierArchive Archive { get { return m_ioBase as GlacierArchive; } }

    /// <summary>
    /// Empty unless the parent is a BucketItem whose last inventory time exists and is not earlier
    /// than the archive's timestamp; otherwise that time in local form.
    /// </summary>
    protected string LastInventoryDate
    {
      get
      {
        if (Archive.ParentItem == null) return string.Empty;
        var vault = Archive.ParentItem as BucketItem;
        if (vault == null) return string.Empty;
        if (vault.LastTimeInventory() == null) return string.Empty;
        if (vault.LastTimeInventory() < Archive.TimeStamp) return string.Empty;

        return vault.LastTimeInventory().Value.ToLocalTime().ToString();
      }
    }
    public GlacierArchiveItem(string[] subItems, int imageIndex)
      : base(subItems, imageIndex)
    {
    }

    public override void Init(StorageItem ioBase, int numberOfColumns)
    {
      base.Init(ioBase, numberOfColumns);
      // Overwrites column 2 with the archive timestamp in local time, even for DateTime.MinValue,
      // which CreateItem would have left blank; the row needs at least three columns.
      SubItems[2].Text = Archive.TimeStamp.ToLocalTime().ToString();
      if (this.SubItems.Count > 4)
        this.SubItems[4].Text = BrowserLauncher.GetArchiveDescription(Archive.Description(null), Archive.ArchiveId());
    }
  }

  [Obfuscation]
  public class GlacierVaultItem : BaseListViewItem
  {
    public BucketItem Vault { get { return m_ioBase as BucketItem; } }

    public GlacierVaultItem(string[] subItems, int imageIndex)
      : base(subItems, imageIndex)
    {
    }

    public override void Init(StorageItem ioBase, int numberOfColumns)
    {
      base.Init(ioBase, numberOfColumns);
      var time = Vault.LastTimeInventory();
      // Vault is null unless the item is a BucketItem, which CreateItem ensures for this type.
      // Columns 1 to 3 are overwritten, so the row needs at least four.
      SubItems[1].Text = ArrayUtils.FormatBytesToString(Vault.TotalSize(), 3, 1);
      SubItems[2].Text = time == null ? string.Empty : time.Value.ToLocalTime().ToString();
      SubItems[3].Text = Resources.strVault;
    }
  }
}
