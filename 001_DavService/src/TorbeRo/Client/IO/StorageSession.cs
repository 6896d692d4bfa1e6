using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using DavService.DAL;
using TorbeRo.Client.Options;

namespace TorbeRo.Client.IO
{
	/// <summary>
	/// An S3 account reached through the AWS SDK. The appSettings key S3ServiceUrl, when set,
	/// names the endpoint with its scheme. Requests go through the proxy the network settings saved
	/// last (WebRequest.DefaultWebProxy).
	/// </summary>
	public class StorageSession : IStorageSession, IStorageOperator
	{
		private readonly AmazonS3Client client;

		public StorageSession(Settings settings)
		{
			S3Settings s3Settings = (S3Settings)settings;
			AmazonS3Config config = new AmazonS3Config();
			string serviceUrl = ConfigurationManager.AppSettings["S3ServiceUrl"];
			if (!string.IsNullOrEmpty(serviceUrl))
			{
				config.ServiceURL = serviceUrl;
				config.ForcePathStyle = true;
			}
			else
			{
				config.RegionEndpoint = Amazon.RegionEndpoint.USEast1;
				config.UseHttp = !s3Settings.UseSSL;
			}
			client = new AmazonS3Client(new BasicAWSCredentials(s3Settings.AWSKey, s3Settings.AWSSecret), config);
		}

		public DavCollection GetRoot()
		{
			return new S3Root(client);
		}

		/// <summary>
		/// The path is a bucket name, optionally followed by a folder inside it.
		/// </summary>
		public DavCollection GetFolder(string path)
		{
			string[] parts = path.Trim('/').Split(new char[] { '/' }, 2);
			return new S3Folder(client, parts[0], parts.Length == 2 ? parts[1].TrimEnd('/') + "/" : string.Empty, true);
		}

		/// <summary>
		/// Creates the bucket the path starts with, unless this account already has it.
		/// </summary>
		public void CreateFolder(string path)
		{
			try
			{
				client.PutBucket(new PutBucketRequest { BucketName = path.Trim('/').Split('/')[0] });
			}
			catch (AmazonS3Exception ex) when (ex.ErrorCode == "BucketAlreadyOwnedByYou")
			{
				// The bucket is there already, which is what was asked for.
			}
		}
	}

	/// <summary>
	/// The account root: its items are the buckets.
	/// </summary>
	internal class S3Root : DavCollection
	{
		private readonly AmazonS3Client client;

		public S3Root(AmazonS3Client client)
		{
			this.client = client;
		}

		public override string Name() { return string.Empty; }
		public override string GetPath() { return string.Empty; }
		public override ObjectType GetObjectType() { return ObjectType.Root; }
		public override bool Exists() { return true; }

		public override DavItem[] GetItems()
		{
			return GetFolders().Cast<DavItem>().ToArray();
		}

		public override DavCollection[] GetFolders()
		{
			return client.ListBuckets().Buckets.Select(b => (DavCollection)new S3Folder(client, b.BucketName, string.Empty, true)).ToArray();
		}

		public override DavItem[] FindChildren(string name)
		{
			return GetItems().Where(i => i.Name() == name).ToArray();
		}

		public override DavItem NewChild(string name)
		{
			return new S3Folder(client, name, string.Empty, false);
		}
	}

	/// <summary>
	/// A bucket (empty prefix) or a folder in it (a key prefix ending in '/').
	/// </summary>
	internal class S3Folder : DavCollection
	{
		private readonly AmazonS3Client client;
		private readonly string bucket;
		private readonly string prefix;
		private readonly bool stored;

		public S3Folder(AmazonS3Client client, string bucket, string prefix, bool stored)
		{
			this.client = client;
			this.bucket = bucket;
			this.prefix = prefix;
			this.stored = stored;
		}

		public override string Name()
		{
			return prefix.Length == 0 ? bucket : prefix.TrimEnd('/').Split('/').Last();
		}

		public override string GetPath()
		{
			return prefix.Length == 0 ? bucket : bucket + "/" + prefix.TrimEnd('/');
		}

		public override ObjectType GetObjectType()
		{
			return prefix.Length == 0 ? ObjectType.Bucket : ObjectType.Folder;
		}

		public override bool Exists()
		{
			return stored;
		}

		/// <summary>
		/// The folders and files directly in this folder, page by page.
		/// </summary>
		public override DavItem[] GetItems()
		{
			List<DavItem> items = new List<DavItem>();
			ListObjectsV2Request request = new ListObjectsV2Request { BucketName = bucket, Prefix = prefix, Delimiter = "/" };
			ListObjectsV2Response response;
			do
			{
				response = client.ListObjectsV2(request);
				items.AddRange(response.CommonPrefixes.Select(p => (DavItem)new S3Folder(client, bucket, p, true)));
				items.AddRange(response.S3Objects.Where(o => o.Key != prefix).Select(o => (DavItem)new S3File(client, bucket, o.Key, true)));
				request.ContinuationToken = response.NextContinuationToken;
			}
			while (response.IsTruncated);
			return items.ToArray();
		}

		public override DavCollection[] GetFolders()
		{
			return GetItems().OfType<DavCollection>().ToArray();
		}

		public override DavItem[] FindChildren(string name)
		{
			return GetItems().Where(i => i.Name() == name).ToArray();
		}

		public override DavItem NewChild(string name)
		{
			return new S3File(client, bucket, prefix + name, false);
		}
	}

	/// <summary>
	/// An object in a bucket.
	/// </summary>
	internal class S3File : DavItem, ContentResource
	{
		private readonly AmazonS3Client client;
		private readonly string bucket;
		private readonly string key;
		private readonly bool stored;

		public S3File(AmazonS3Client client, string bucket, string key, bool stored)
		{
			this.client = client;
			this.bucket = bucket;
			this.key = key;
			this.stored = stored;
		}

		public override string Name() { return key.Split('/').Last(); }
		public override string GetPath() { return bucket + "/" + key; }
		public override ObjectType GetObjectType() { return ObjectType.File; }
		public override bool Exists() { return stored; }

		public override void Delete()
		{
			client.DeleteObject(new DeleteObjectRequest { BucketName = bucket, Key = key });
		}

		public void Write(Stream content, long length)
		{
			PutObjectRequest request = new PutObjectRequest { BucketName = bucket, Key = key, InputStream = content, AutoCloseStream = false };
			request.Headers.ContentLength = length;
			client.PutObject(request);
		}

		public override void MakeFolder(DavCollection target)
		{
			using (GetObjectResponse response = client.GetObject(new GetObjectRequest { BucketName = bucket, Key = key }))
			{
				((ContentResource)target.NewChild(Name())).Write(response.ResponseStream, response.ContentLength);
			}
		}
	}
}
