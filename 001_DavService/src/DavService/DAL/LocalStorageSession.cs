using System.IO;
using System.Linq;
using TorbeRo.Client.IO;

namespace DavService.DAL
{
	/// <summary>
	/// The local file system as a storage session; folders are directories by full path.
	/// </summary>
	public class LocalStorageSession : IStorageSession
	{
		public DavCollection GetRoot()
		{
			return new LocalFolder(Path.GetPathRoot(Path.GetTempPath()));
		}

		public DavCollection GetFolder(string path)
		{
			return new LocalFolder(path);
		}
	}

	internal class LocalFolder : DavCollection
	{
		private readonly string path;

		public LocalFolder(string path)
		{
			this.path = path;
		}

		public override string Name() { return new DirectoryInfo(path).Name; }
		public override string GetPath() { return path; }
		public override ObjectType GetObjectType() { return ObjectType.Folder; }
		public override bool Exists() { return Directory.Exists(path); }

		public override DavItem[] GetItems()
		{
			return GetFolders().Cast<DavItem>().Concat(Directory.GetFiles(path).Select(p => (DavItem)new LocalFile(p))).ToArray();
		}

		public override DavCollection[] GetFolders()
		{
			return Directory.GetDirectories(path).Select(p => (DavCollection)new LocalFolder(p)).ToArray();
		}

		public override DavItem[] FindChildren(string name)
		{
			return GetItems().Where(i => i.Name() == name).ToArray();
		}

		public override DavItem NewChild(string name)
		{
			return new LocalFile(Path.Combine(path, name));
		}
	}

	internal class LocalFile : DavItem, ContentResource
	{
		private readonly string path;

		public LocalFile(string path)
		{
			this.path = path;
		}

		public override string Name() { return Path.GetFileName(path); }
		public override string GetPath() { return path; }
		public override ObjectType GetObjectType() { return ObjectType.File; }
		public override bool Exists() { return File.Exists(path); }

		public override void Delete()
		{
			File.Delete(path);
		}

		/// <summary>
		/// Writes at most length bytes of the stream as the file's whole content.
		/// </summary>
		public void Write(Stream content, long length)
		{
			byte[] buffer = new byte[81920];
			using (FileStream file = File.Create(path))
			{
				int read;
				while (length > 0 && (read = content.Read(buffer, 0, (int)System.Math.Min(buffer.Length, length))) > 0)
				{
					file.Write(buffer, 0, read);
					length -= read;
				}
			}
		}
	}
}
