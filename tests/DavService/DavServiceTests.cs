using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Xunit;

namespace Tests.DavService
{
    public class DavServiceTests : IClassFixture<DavServerFixture>
    {
        private readonly DavServerFixture server;

        public DavServiceTests(DavServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void PutListGetDeleteThroughTheBucket()
        {
            byte[] text = System.Text.Encoding.UTF8.GetBytes("first file\n");
            byte[] data = new byte[150000];
            new Random(7).NextBytes(data);

            Assert.Equal(200, Send("PUT", "job-one.txt", text).Status);
            Assert.Equal(200, Send("PUT", "job-two.bin", data).Status);

            string[] listed = List();
            Assert.Contains("/job-one.txt", listed);
            Assert.Contains("/job-two.bin", listed);

            Response got = Send("GET", "job-two.bin");
            Assert.Equal(200, got.Status);
            Assert.Equal(data, got.Body);

            Assert.Equal(204, Send("DELETE", "job-one.txt").Status);
            listed = List();
            Assert.DoesNotContain("/job-one.txt", listed);
            Assert.Contains("/job-two.bin", listed);

            // The storage traffic went through the proxy stand-in.
            Assert.Contains(server.ProxyLog, line => line.StartsWith("PUT ") && line.Contains("/job-two.bin"));
        }

        [Fact]
        public void PutWithoutContentLengthIsRefused()
        {
            Assert.Equal(500, Send("PUT", "no-length.txt", new byte[] { 1, 2, 3 }, chunked: true).Status);
            Assert.DoesNotContain("/no-length.txt", List());
        }

        [Fact]
        public void PropFindRefusesInfiniteDepthAndMissingResources()
        {
            Assert.Equal(405, Send("PROPFIND", "", depth: "infinity").Status);
            Assert.Equal(404, Send("PROPFIND", "missing.txt", depth: "0").Status);
            Assert.Equal(404, Send("GET", "missing.txt").Status);
            Assert.Equal(404, Send("HEAD", "missing.txt").Status);
        }

        [Fact]
        public void CollectionRefusesPutShallowDeleteAndMkcol()
        {
            Assert.Equal(405, Send("PUT", "", new byte[] { 1 }).Status);
            Assert.Equal(403, Send("DELETE", "", depth: "1").Status);
            Assert.Equal(405, Send("MKCOL", "").Status);
            Assert.Equal(409, Send("MKCOL", "new-folder").Status);

            // A folder is listed as a collection; it is not deleted, and the delete says so.
            server.S3.PutObject(new Amazon.S3.Model.PutObjectRequest { BucketName = "davtest-home", Key = "kept-folder/a.txt", ContentBody = "a" });
            Assert.Contains("/kept-folder", List());
            Assert.Equal(403, Send("DELETE", "kept-folder").Status);
            Assert.NotNull(server.S3.GetObject("davtest-home", "kept-folder/a.txt"));
        }

        private string[] List()
        {
            Response listing = Send("PROPFIND", "", depth: "1");
            Assert.Equal(207, listing.Status);
            XDocument doc = XDocument.Load(new MemoryStream(listing.Body));
            return doc.Descendants(XName.Get("href", "DAV:")).Select(h => h.Value.TrimEnd('/')).ToArray();
        }

        private Response Send(string method, string path, byte[] body = null, string depth = null, bool chunked = false)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(server.BaseUri, path));
            request.Method = method;
            request.Proxy = null;
            if (depth != null)
                request.Headers["Depth"] = depth;
            if (body != null)
            {
                request.SendChunked = chunked;
                if (!chunked)
                    request.ContentLength = body.Length;
                using (Stream s = request.GetRequestStream())
                    s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (MemoryStream copy = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(copy);
                return new Response { Status = (int)response.StatusCode, Body = copy.ToArray() };
            }
        }

        private class Response
        {
            public int Status;
            public byte[] Body;
        }
    }
}
