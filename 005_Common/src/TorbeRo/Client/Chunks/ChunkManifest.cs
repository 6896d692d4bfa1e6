using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TorbeRo.Base.Encryption;

namespace TorbeRo.Client.Chunks
{
	/// <summary>
	/// What a chunked upload stored: the original key and size, its chunks in order, whether the
	/// upload completed, and how the data was compressed and encrypted. Stored as XML beside the
	/// chunks.
	/// </summary>
	[Serializable]
	public class ChunkManifest
	{
		private List<ChunkNode> m_chunks = new List<ChunkNode>();

		public string Key { get; set; }

		public long Size { get; set; }

		public uint ChunkCount { get; set; }

		public bool Completed { get; set; }

		public ChunkCompressionInfo CompressionInfo { get; set; }

		public ChunkEncryptionInfo EncryptionInfo { get; set; }

		public virtual List<ChunkNode> Chunks
		{
			get { return m_chunks; }
			set { m_chunks = value ?? new List<ChunkNode>(); }
		}

		public virtual void AddNode(ChunkNode node)
		{
			m_chunks.Add(node);
		}

		public List<string> GetChunkNameList()
		{
			return Chunks.Select(node => node.Name).ToList();
		}

		/// <summary>
		/// The manifest as XML in a new stream, rewound to its start.
		/// </summary>
		public virtual MemoryStream GetMapStream()
		{
			var stream = new MemoryStream();
			new XmlSerializer(typeof(ChunkManifest)).Serialize(stream, this);
			stream.Position = 0;
			return stream;
		}

		public static ChunkManifest Load(Stream stream)
		{
			return (ChunkManifest)new XmlSerializer(typeof(ChunkManifest)).Deserialize(stream);
		}
	}

	/// <summary>
	/// One stored chunk: its object name and stored size.
	/// </summary>
	[Serializable]
	public class ChunkNode
	{
		public ChunkNode()
		{
		}

		public ChunkNode(string name, long size)
		{
			Name = name;
			Size = size;
		}

		public string Name { get; set; }

		public long Size { get; set; }
	}

	/// <summary>
	/// How a chunked upload was compressed, and its size after compression.
	/// </summary>
	[Serializable]
	public class ChunkCompressionInfo
	{
		public enum CompressionAlgorithm
		{
			GZip,
			Snappy
		}

		public CompressionAlgorithm compressionAlgo;

		public ChunkCompressionInfo()
		{
		}

		public ChunkCompressionInfo(CompressionAlgorithm algorithm)
		{
			compressionAlgo = algorithm;
		}

		public long CompressedSize { get; set; }
	}

	/// <summary>
	/// How a chunked upload was encrypted: algorithm, key size in bits, IV, and optionally the hash
	/// of the key. The key itself is never stored.
	/// </summary>
	[Serializable]
	public class ChunkEncryptionInfo
	{
		public ChunkEncryptionInfo()
		{
		}

		public ChunkEncryptionInfo(EncryptionAlgorithm algorithm)
		{
			Algo = algorithm;
		}

		public EncryptionAlgorithm Algo { get; set; }

		public int KeySize { get; set; }

		public byte[] IV { get; set; }

		public byte[] Hash { get; set; }
	}
}
