using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Amazon.S3;
using Amazon.S3.Model;
using Tests.Explorer.AclTool;
using TorbeRo.Base;
using TorbeRo.Base.Data;
using TorbeRo.Base.Encryption;
using TorbeRo.Base.Exceptions;
using TorbeRo.Base.HttpUtil;
using TorbeRo.Client.Chunks;
using TorbeRo.Client.Options;
using Xunit;

namespace Tests.WalrusClient
{
    /// <summary>
    /// The Walrus client. Its wire names (scheme, separators, element and query names) are hidden
    /// strings and run on the placeholder "________", so a request never reaches a server through
    /// the client's own address; moto (the shared fixture) answers what the HTTP core sends to it
    /// directly.
    /// </summary>
    public class WalrusClientTests : IClassFixture<AclToolMoto>
    {
        private const string P = "________";
        private readonly AclToolMoto m_moto;

        public WalrusClientTests(AclToolMoto moto)
        {
            m_moto = moto;
        }

        /// <summary>
        /// A client on an endpoint given whole, as the subclass constructor allows.
        /// </summary>
        private sealed class EndpointRequest : WalrusRequest
        {
            public EndpointRequest(Uri endpoint)
                : base("AKIDEXAMPLE", "secret", endpoint)
            {
            }
        }

        private EndpointRequest Moto()
        {
            return new EndpointRequest(new Uri(m_moto.S3.Config.ServiceURL));
        }

        /// <summary>
        /// The client's method where the exception stopped the call.
        /// </summary>
        private static string StopOf(Exception e)
        {
            return new StackTrace(e).GetFrames().Select(f => f.GetMethod()).First(m => m.DeclaringType.Assembly == typeof(WalrusRequest).Assembly).Name;
        }

        [Fact]
        public void APresignedLinkCarriesTheHmacSha1OfItsStringToSign()
        {
            var client = new EndpointRequest(new Uri("http://127.0.0.1:1/"));
            string url = client.BuildPresignedUrl(RequestStyle.Path, HttpMethods.Get, "bucket", "dir/a b.txt", new DateTime(2030, 1, 2, 3, 4, 5, DateTimeKind.Utc));

            // Verb, empty Content-MD5 and Content-Type, expiry in Unix seconds, resource; the line
            // breaks and the slash before the resource are hidden strings.
            string toSign = "GET" + P + P + P + "1893553445" + P + P + "bucket/dir/a%20b.txt";
            string signature;
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes("secret")))
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(toSign)));
            // The three query names are one placeholder, so the signature is the one parameter left.
            Assert.Equal("http://127.0.0.1:1/bucket/dir/a%20b.txt" + P + P + P + Uri.EscapeDataString(signature), url);
        }

        [Fact]
        public void MotoAnswersMapToTheClientsExceptions()
        {
            m_moto.S3.PutBucket("walrus-errors");
            m_moto.S3.PutObject(new PutObjectRequest { BucketName = "walrus-errors", Key = "cold.txt", ContentBody = "x", StorageClass = S3StorageClass.Glacier });
            EndpointRequest client = Moto();

            WalrusResponse missing = client.Execute(PresignedRequestFactory.Create("walrus-none/a.txt", null), client.Endpoint(), null);
            Assert.IsType<Status404Exception>(ChunkStore.CreateException(missing));

            // An archived object is refused with an empty body: the status is the message.
            Exception refused = ChunkStore.CreateException(client.Execute(PresignedRequestFactory.Create("walrus-errors/cold.txt", null), client.Endpoint(), null));
            Assert.Equal(typeof(ClientLibException), refused.GetType());
            Assert.StartsWith("403 ", refused.Message);

            // A signed request gets its Date header on Mono; moto cannot read its Authorization,
            // whose format is a hidden string, and fails with a 500 whose text becomes the message.
            TorbeRo.Base.ServiceRequest signed = TorbeRo.Base.ServiceRequest.Create(HttpMethods.Get, "walrus-errors", null, null, null, null);
            signed.SetDetails(new PresignedRequest(RequestStyle.Path, "", "walrus-errors", null, null));
            WalrusResponse failed = client.Execute(signed, client.Endpoint(), null);
            Assert.Equal(500, failed.StatusCode.Code);
            Assert.Contains("Internal Server Error", ChunkStore.CreateException(failed).Message);
        }

        [Fact]
        public void AccountCallsStopWhereTheirAddressIsBuiltFromPlaceholders()
        {
            var account = new WalrusSettings { AWSKey = "AKIDEXAMPLE", ServicePoint = "127.0.0.1:1" };
            var root = new WalrusFolder(account, null, null);
            var bucket = new WalrusFolder(account, "bucket", null);
            Assert.Equal("Root", root.DisplayName);
            foreach (Action call in new Action[] { () => root.GetDirectories(null), () => root.CreateSubdirectory("new-bucket", null), () => bucket.GetFiles(null), () => bucket.Delete(null) })
                Assert.Equal("BuildEndpoint", StopOf(Assert.Throws<UriFormatException>(call)));

            // A client on an endpoint given whole gets as far as the request address; a chunked,
            // compressed and encrypted upload is cut into chunks before its first request.
            var store = new ChunkStore(new EndpointRequest(new Uri("http://127.0.0.1:1/")), RequestStyle.Rest, new ChunkSettings(true, 1, true), new EncryptionSettings(true, "password", EncryptionAlgorithm.Aes, 256), true);
            Assert.Equal("ExecuteRequest", StopOf(Assert.Throws<UriFormatException>(() => store.GetListBuckets())));
            Exception upload = Assert.Throws<UriFormatException>(() => store.SaveObject("bucket", "a.txt", "hello", null));
            Assert.Contains("ChunkStore.SaveSingleObject", upload.StackTrace);
        }

        [Fact]
        public void AFolderReachedByPathFindsItsBucketNode()
        {
            var root = new WalrusFolder(new WalrusSettings { AWSKey = "AKIDEXAMPLE", ServicePoint = "127.0.0.1:1" }, null, null);

            var folder = (WalrusFolder)root.GetHTEntry("bucket/dir", true);

            Assert.Same(folder.ParentFolder, folder.GetItemInfo());
            Assert.IsType<ObjectClient>(folder.GetItemInfo());
            Assert.False(folder.GetItemInfo().IsExternal());
        }

        [Theory]
        [InlineData(EncryptionAlgorithm.Aes, 256)]
        [InlineData(EncryptionAlgorithm.Arc4, 128)]
        public void ChunksOfCompressedEncryptedDataJoinBackByTheirManifest(EncryptionAlgorithm algorithm, int keySize)
        {
            byte[] data = Encoding.UTF8.GetBytes(string.Join(",", Enumerable.Range(0, 5000)));
            byte[] key = new EncryptionSettings(true, "password", algorithm, keySize).Key;
            var manifest = new ChunkManifest { Key = "a.txt", Size = data.Length, CompressionInfo = new ChunkCompressionInfo(ChunkCompressionInfo.CompressionAlgorithm.GZip) };
            var stored = new Dictionary<string, byte[]>();
            using (var buffer = new MemoryStream())
            using (var chunker = new ChunkReader(buffer, 1024, data.Length))
            {
                // The order of ChunkStore's upload: source, gzip, encryption, chunk buffer.
                var crypto = new EncryptingStream(buffer, algorithm, key);
                var gzip = new CompressingStream(crypto);
                manifest.EncryptionInfo = new ChunkEncryptionInfo(crypto.Algorithm) { KeySize = keySize, IV = crypto.IV };
                ChunkReader.CopyChunk(new MemoryStream(data), gzip, 1 << 20, data.Length, null);
                gzip.Finish();
                crypto.FlushFinalBlock();
                chunker.MarkBoundary();
                List<Stream> chunks = chunker.GetChunks();
                chunks.Add(chunker.GetRemainder());
                foreach (Stream chunk in chunks)
                {
                    string name = ChunkMapper.GetChunkName("a.txt", (uint)stored.Count + 1);
                    stored[name] = ((MemoryStream)chunk).ToArray();
                    manifest.AddNode(new ChunkNode(name, chunk.Length));
                }
            }

            ChunkManifest read = ChunkManifest.Load(manifest.GetMapStream());
            Assert.True(read.Chunks.Count > 1);
            Assert.All(read.Chunks.Take(read.Chunks.Count - 1), chunk => Assert.Equal(1024, chunk.Size));
            Assert.All(read.GetChunkNameList(), name => Assert.Equal("a.txt", ChunkMapper.GetFileName(name)));
            var joined = new MemoryStream(read.Chunks.SelectMany(chunk => stored[chunk.Name]).ToArray());
            var plain = new MemoryStream();
            using (var decrypted = new DecompressingStream(new DecryptingStream(joined, read.EncryptionInfo.Algo, KeyDeriver.DeriveKey("password", read.EncryptionInfo.KeySize), read.EncryptionInfo.IV)))
                decrypted.CopyTo(plain);
            Assert.Equal(data, plain.ToArray());
        }

        [Fact]
        public void AnAclFromMotoGivesItsPrincipalsButThePolicyStopsOnItsPlaceholderNames()
        {
            m_moto.S3.PutBucket("walrus-acl");
            EndpointRequest client = Moto();
            string xml = client.Execute(PresignedRequestFactory.Create("walrus-acl?acl", null), client.Endpoint(), null).ResponseText;

            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.ReadToFollowing("Owner");
                ACLPrincipal owner = ACLPrincipal.Parse(reader, "Owner");
                reader.ReadToFollowing("Grantee");
                Assert.Equal(owner, ACLPrincipal.Parse(reader, "Grantee"));
                Assert.Equal("webfile", owner.Name);
            }
            Exception e = Assert.Throws<ClientLibException>(() => ChunkStore.ParseObjectACL(XmlReader.Create(new StringReader(xml)), ChunkStore.GetPermissionName));
            Assert.Equal("Failed to parse the access control list.", e.Message);
        }
    }
}
