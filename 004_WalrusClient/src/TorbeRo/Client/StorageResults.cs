using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using TorbeRo.Base.Collections;
using TorbeRo.Base.Data;

namespace TorbeRo.Client
{
	/// <summary>
	/// The account's buckets and the account owner, from an S3 ListAllMyBucketsResult.
	/// </summary>
	public class ListBucketsResult : IEnumerable<ObjectEntry>
	{
		private readonly List<ObjectEntry> m_buckets = new List<ObjectEntry>();

		public ACLPrincipal Owner { get; private set; }

		public static ListBucketsResult Parse(XmlReader reader)
		{
			var result = new ListBucketsResult();
			while (reader.Read())
			{
				if (reader.NodeType != XmlNodeType.Element)
					continue;
				if (reader.LocalName == "Owner")
					result.Owner = ACLPrincipal.Parse(reader, reader.Name);
				else if (reader.LocalName == "Bucket")
					result.m_buckets.Add(ObjectEntry.Read(reader));
			}
			return result;
		}

		public IEnumerator<ObjectEntry> GetEnumerator()
		{
			return m_buckets.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// One page of a version listing (an S3 ListVersionsResult): the versions and delete markers,
	/// the common prefixes, and where the next page starts.
	/// </summary>
	public class ListVersionsResult
	{
		public ListVersionsResult(string bucketName, string prefix, string keyMarker, string versionIdMarker, string nextKeyMarker, string nextVersionIdMarker, int maxKeys, bool isTruncated, string delimiter, List<RemoteFileItem> versions, List<string> commonPrefixes)
		{
			BucketName = bucketName;
			Prefix = prefix;
			KeyMarker = keyMarker;
			VersionIdMarker = versionIdMarker;
			NextKeyMarker = nextKeyMarker;
			NextVersionIdMarker = nextVersionIdMarker;
			MaxKeys = maxKeys;
			IsTruncated = isTruncated;
			Delimiter = delimiter;
			Versions = versions;
			CommonPrefixes = new ReadOnlyList<string>(commonPrefixes);
		}

		public string BucketName { get; private set; }
		public string Prefix { get; private set; }
		public string KeyMarker { get; private set; }
		public string VersionIdMarker { get; private set; }
		public string NextKeyMarker { get; private set; }
		public string NextVersionIdMarker { get; private set; }
		public int MaxKeys { get; private set; }
		public bool IsTruncated { get; private set; }
		public string Delimiter { get; private set; }
		public List<RemoteFileItem> Versions { get; private set; }
		public ReadOnlyList<string> CommonPrefixes { get; private set; }

		public static ListVersionsResult Parse(XmlReader reader)
		{
			var fields = new Dictionary<string, string>();
			var versions = new List<RemoteFileItem>();
			var prefixes = new List<string>();
			reader.MoveToContent();
			ObjectTypeChecks.ForEachChild(reader, name =>
			{
				if (name == "Version" || name == "DeleteMarker")
					versions.Add(RemoteFileItem.Parse(reader));
				else if (name == "CommonPrefixes")
					ObjectTypeChecks.ForEachChild(reader, inner => prefixes.Add(ObjectTypeChecks.ReadElementText(reader)));
				else
					fields[name] = ObjectTypeChecks.ReadElementText(reader);
			});
			string value;
			return new ListVersionsResult(Field(fields, "Name"), Field(fields, "Prefix"), Field(fields, "KeyMarker"), Field(fields, "VersionIdMarker"),
				Field(fields, "NextKeyMarker"), Field(fields, "NextVersionIdMarker"),
				fields.TryGetValue("MaxKeys", out value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0,
				fields.TryGetValue("IsTruncated", out value) && bool.Parse(value), Field(fields, "Delimiter"), versions, prefixes);
		}

		private static string Field(Dictionary<string, string> fields, string name)
		{
			string value;
			return fields.TryGetValue(name, out value) ? value : null;
		}
	}

	/// <summary>
	/// All the objects of a listing and its common prefixes.
	/// </summary>
	public class ObjectSet
	{
		public ObjectSet(List<ObjectSummary> items, List<string> commonPrefixes)
		{
			Items = new ReadOnlyList<ObjectSummary, string>(items, commonPrefixes);
		}

		public ReadOnlyList<ObjectSummary, string> Items { get; private set; }
	}

	/// <summary>
	/// All the versions of a version listing and its common prefixes.
	/// </summary>
	public class VersionSet
	{
		public VersionSet(List<RemoteFileItem> items, List<string> commonPrefixes)
		{
			Items = new ReadOnlyList<ObjectSummary, string>(items, commonPrefixes);
		}

		public ReadOnlyList<ObjectSummary, string> Items { get; private set; }
	}

	/// <summary>
	/// What a server-side copy made: the new object's ETag and time.
	/// </summary>
	public class CopyResult
	{
		public CopyResult(string eTag, string lastModified)
		{
			ETag = eTag;
			LastModified = lastModified;
		}

		public string ETag { get; private set; }

		public string LastModified { get; private set; }
	}

	/// <summary>
	/// The storage operations a client offers; ChunkStore is the client of S3-compatible storage.
	/// </summary>
	public interface BaseInterface
	{
	}
}
