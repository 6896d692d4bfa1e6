using System.IO;
using System.Text;
using System.Xml;

namespace TorbeRo.Base
{
	/// <summary>
	/// The service's answer: status, headers and body. The body is either taken as a stream
	/// (DataStream, for downloads) or read whole as bytes, text or XML.
	/// </summary>
	public class WalrusResponse
	{
		private readonly Stream m_data;
		private byte[] m_body;

		public WalrusResponse(HttpStatusCodes statusCode, ChunkMetadata responseInfo, Stream data)
		{
			StatusCode = statusCode;
			ResponseInfo = responseInfo;
			m_data = data;
		}

		public HttpStatusCodes StatusCode { get; private set; }

		public ChunkMetadata ResponseInfo { get; private set; }

		public Stream DataStream
		{
			get { return m_data; }
		}

		public byte[] ResponseBody
		{
			get
			{
				if (m_body == null)
				{
					using (var buffer = new MemoryStream())
					{
						if (m_data != null)
						{
							m_data.CopyTo(buffer);
							m_data.Dispose();
						}
						m_body = buffer.ToArray();
					}
				}
				return m_body;
			}
		}

		public string ResponseText
		{
			get { return Encoding.UTF8.GetString(ResponseBody); }
		}

		public XmlReader ResponseStream
		{
			get { return XmlReader.Create(new MemoryStream(ResponseBody)); }
		}
	}
}
