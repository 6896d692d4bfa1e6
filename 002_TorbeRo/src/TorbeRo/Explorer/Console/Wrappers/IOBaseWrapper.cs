using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Amazon.S3;
using Amazon.S3.Model;
using TorbeRo.Base;
using TorbeRo.S3Client.Data;

namespace TorbeRo.Explorer.Console.Wrappers
{
	/// <summary>
	/// What the general properties page shows of an item in its property grid: name, place and
	/// time; a folder's size and count, read in the background; an S3 object's metadata, storage
	/// class and server-side encryption, which can be changed and are stored by Apply.
	/// </summary>
	public class IOBaseWrapper
	{
		protected readonly PostponedOperationsManager m_manager;

		protected IOBaseWrapper(PostponedOperationsManager manager)
		{
			m_manager = manager;
		}

		/// <summary>
		/// Raised when the values shown have changed.
		/// </summary>
		public event EventHandler OnRefresh;

		/// <summary>
		/// A wrapper with nothing to show, while the item's is read.
		/// </summary>
		public static IOBaseWrapper Empty(PostponedOperationsManager manager)
		{
			return new IOBaseWrapper(manager);
		}

		/// <summary>
		/// The wrapper of the item; it reads what it shows at once, except what is postponed.
		/// </summary>
		public static IOBaseWrapper GetInstance(StorageItem item, PostponedOperationsManager manager)
		{
			if (item is S3FileItem)
				return new S3ObjectWrapper((S3FileItem)item, manager);
			if (item is Bucket)
				return new FolderWrapper((Bucket)item, manager);
			return new ItemWrapper(item, manager);
		}

		[Browsable(false)]
		public virtual bool IsChanged
		{
			get { return false; }
		}

		/// <summary>
		/// Stores the changed values.
		/// </summary>
		public virtual void Apply()
		{
		}

		/// <summary>
		/// Stops what is still being read from being shown.
		/// </summary>
		public void Cancel()
		{
			m_manager.Clear();
		}

		protected void Refresh()
		{
			if (OnRefresh != null)
				OnRefresh(this, EventArgs.Empty);
		}

		private class ItemWrapper : IOBaseWrapper
		{
			protected readonly StorageItem m_item;

			public ItemWrapper(StorageItem item, PostponedOperationsManager manager)
				: base(manager)
			{
				m_item = item;
			}

			public string Name
			{
				get { return m_item.Name; }
			}

			public string Location
			{
				get { return m_item.PathName; }
			}

			public DateTime Modified
			{
				get { return m_item.TimeStamp.ToLocalTime(); }
			}
		}

		private class FolderWrapper : ItemWrapper
		{
			private readonly Fn<string> m_size;
			private readonly Fn<string> m_count;

			public FolderWrapper(Bucket folder, PostponedOperationsManager manager)
				: base(folder, manager)
			{
				m_size = () => AllFiles(folder).Sum(f => f.Size).ToString("N0");
				m_count = () => AllFiles(folder).Count().ToString("N0");
			}

			private static IEnumerable<StorageItem> AllFiles(Bucket folder)
			{
				foreach (StorageItem item in folder.GetItems())
				{
					if (item is Bucket)
					{
						foreach (StorageItem file in AllFiles((Bucket)item))
							yield return file;
					}
					else
						yield return item;
				}
			}

			public string Size
			{
				get { return m_manager.ReadPostponed(this, m_size); }
			}

			public string Files
			{
				get { return m_manager.ReadPostponed(this, m_count); }
			}
		}

		private class S3ObjectWrapper : ItemWrapper
		{
			private readonly S3FileItem m_file;
			private GetObjectMetadataResponse m_head;
			private StorageClassType m_storageClass;
			private bool m_encrypted;
			private string m_metadata;
			private bool m_changed;

			public S3ObjectWrapper(S3FileItem file, PostponedOperationsManager manager)
				: base(file, manager)
			{
				m_file = file;
				Read();
			}

			private void Read()
			{
				m_head = m_file.GetConnection().Client.GetObjectMetadata(m_file.BucketName, m_file.Key);
				string storageClass = m_head.StorageClass == null ? null : m_head.StorageClass.Value;
				m_storageClass = storageClass == S3StorageClass.ReducedRedundancy.Value ? StorageClassType.ReducedRedundancy
					: storageClass == S3StorageClass.StandardInfrequentAccess.Value ? StorageClassType.StandardIA : StorageClassType.Standard;
				m_encrypted = m_head.ServerSideEncryptionMethod != null && m_head.ServerSideEncryptionMethod != ServerSideEncryptionMethod.None;
				m_metadata = string.Join("; ", m_head.Metadata.Keys.Select(k => k.Substring("x-amz-meta-".Length) + "=" + m_head.Metadata[k]));
				m_changed = false;
			}

			public long Size
			{
				get { return m_head.ContentLength; }
			}

			public string ContentType
			{
				get { return m_head.Headers.ContentType; }
			}

			public StorageClassType StorageClass
			{
				get { return m_storageClass; }
				set { m_storageClass = value; m_changed = true; }
			}

			public bool ServerSideEncryption
			{
				get { return m_encrypted; }
				set { m_encrypted = value; m_changed = true; }
			}

			/// <summary>
			/// The object's own metadata: name=value pairs, separated by ';'.
			/// </summary>
			public string Metadata
			{
				get { return m_metadata; }
				set { m_metadata = value ?? string.Empty; m_changed = true; }
			}

			[Browsable(false)]
			public override bool IsChanged
			{
				get { return m_changed; }
			}

			/// <summary>
			/// Copies the object onto itself with the new metadata, storage class and encryption,
			/// then reads them back.
			/// </summary>
			public override void Apply()
			{
				if (!m_changed)
					return;
				var copy = new CopyObjectRequest
				{
					SourceBucket = m_file.BucketName,
					SourceKey = m_file.Key,
					DestinationBucket = m_file.BucketName,
					DestinationKey = m_file.Key,
					MetadataDirective = S3MetadataDirective.REPLACE,
					ContentType = m_head.Headers.ContentType,
					StorageClass = S3FileItem.StorageClassOf(m_storageClass),
					ServerSideEncryptionMethod = m_encrypted ? ServerSideEncryptionMethod.AES256 : ServerSideEncryptionMethod.None
				};
				foreach (string pair in m_metadata.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int equals = pair.IndexOf('=');
					if (equals < 0)
						throw new FormatException(string.Format(Properties.Resources.strInvalidMetadata, pair.Trim()));
					copy.Metadata.Add(pair.Substring(0, equals).Trim(), pair.Substring(equals + 1).Trim());
				}
				m_file.GetConnection().Client.CopyObject(copy);
				Read();
				Refresh();
			}
		}
	}
}
