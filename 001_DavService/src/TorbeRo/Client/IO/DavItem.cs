using System;

namespace TorbeRo.Client.IO
{
	/// <summary>
	/// One item of a storage session: the root, a bucket, a folder or a file. An item made for a
	/// name that is not stored yet reports Exists() as false.
	/// </summary>
	public abstract class DavItem
	{
		public abstract string Name();

		public abstract string GetPath();

		public abstract ObjectType GetObjectType();

		/// <summary>
		/// Whether the item is stored.
		/// </summary>
		public abstract bool Exists();

		/// <summary>
		/// Deletes the item; only files can be deleted.
		/// </summary>
		public virtual void Delete()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Copies the item into the given folder under its own name; only files can be copied.
		/// </summary>
		public virtual void MakeFolder(DavCollection target)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// An item that holds other items: the root, a bucket or a folder.
	/// </summary>
	public abstract class DavCollection : DavItem
	{
		public abstract DavItem[] FindChildren(string name);

		/// <summary>
		/// An item for the name in this collection, not stored yet.
		/// </summary>
		public abstract DavItem NewChild(string name);

		public abstract DavItem[] GetItems();

		public abstract DavCollection[] GetFolders();
	}

	/// <summary>
	/// An item with content: writes the given number of bytes from the stream as its content.
	/// </summary>
	public interface ContentResource
	{
		void Write(System.IO.Stream content, long length);
	}

	public interface IStorageOperator
	{
		void CreateFolder(string path);
	}

	public interface IBucketCreator
	{
		void CreateBucket(string name, BucketLocation location, object state);
	}

	public static class StorageOperatorFactory
	{
		public static IStorageOperator Create(TorbeRo.Client.Options.Settings settings)
		{
			return new StorageSession(settings);
		}
	}
}
