using System;
using System.IO;
using System.Text;

namespace TorbeRo.Base
{
	/// <summary>
	/// Writes a multipart/form-data body (a form upload) and puts its content type, with the
	/// boundary, into the request headers. Disposing it writes the closing boundary.
	/// </summary>
	public class FormWriter : IDisposable
	{
		private readonly BinaryWriter m_writer;
		private readonly string m_boundary = "----" + Guid.NewGuid().ToString("N");

		public FormWriter(BinaryWriter writer, ChunkMetadata headers)
		{
			m_writer = writer;
			headers[HeaderNames.ContentType] = "multipart/form-data; boundary=" + m_boundary;
		}

		public void WriteField(string name, string value)
		{
			Write("--" + m_boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + value + "\r\n");
		}

		public void WriteFile(string name, string fileName, string contentType, Stream content)
		{
			Write("--" + m_boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"; filename=\"" + fileName + "\"\r\nContent-Type: " + contentType + "\r\n\r\n");
			m_writer.Flush();
			content.CopyTo(m_writer.BaseStream);
			Write("\r\n");
		}

		public void Dispose()
		{
			Write("--" + m_boundary + "--\r\n");
			m_writer.Flush();
		}

		private void Write(string text)
		{
			m_writer.Write(Encoding.UTF8.GetBytes(text));
		}
	}
}
