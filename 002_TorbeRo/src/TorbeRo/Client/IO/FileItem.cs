using System;

namespace TorbeRo.Client.IO
{
	/// <summary>
	/// How the two sides of a compared name differ.
	/// </summary>
	public enum CompareState
	{
		Equal,
		Different,
		LeftNewer,
		RightNewer,
		LeftOnly,
		RightOnly
	}

	/// <summary>
	/// One side of a compared name: its item, if that side has one.
	/// </summary>
	public class TimestampedItem
	{
		public TimestampedItem(StorageItem item)
		{
			Item = item;
		}

		public StorageItem Item { get; private set; }

		public bool Exists
		{
			get { return Item != null; }
		}

		public DateTime Date
		{
			get { return Item == null ? DateTime.MinValue : Item.TimeStamp; }
		}
	}

	/// <summary>
	/// A folder in a comparison; the upper one is the folder the comparison is of.
	/// </summary>
	public class FolderItem
	{
		public FolderItem(string name, bool isUpper)
		{
			Name = name;
			IsUpper = isUpper;
		}

		public string Name { get; private set; }

		public bool IsUpper { get; private set; }

		public bool IsEqual(FolderItem other)
		{
			return other != null && other.IsUpper == IsUpper && other.Name == Name;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>
	/// A file name of a comparison with the file on each side: the same size and date are equal,
	/// otherwise the newer side is named.
	/// </summary>
	public class FileItem
	{
		public FileItem(FolderItem folder, StorageItem source, StorageItem target)
		{
			ActingCloudPath = folder;
			Source = new TimestampedItem(source);
			Target = new TimestampedItem(target);
			if (source == null)
				State = CompareState.RightOnly;
			else if (target == null)
				State = CompareState.LeftOnly;
			else if (source.Size == target.Size && source.TimeStamp == target.TimeStamp)
				State = CompareState.Equal;
			else if (source.TimeStamp == target.TimeStamp)
				State = CompareState.Different;
			else
				State = source.TimeStamp > target.TimeStamp ? CompareState.LeftNewer : CompareState.RightNewer;
		}

		public FolderItem ActingCloudPath { get; private set; }

		public TimestampedItem Source { get; private set; }

		public TimestampedItem Target { get; private set; }

		public CompareState State { get; private set; }

		public override string ToString()
		{
			return (Source.Item ?? Target.Item).Name;
		}
	}
}
