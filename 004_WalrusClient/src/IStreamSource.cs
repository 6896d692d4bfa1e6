/*
 * Holds one bucket versioning status, created only through the two factory methods or by parsing
 * XML, and turns it back into a configuration stream. ReadFromXml scans forward until a named end
 * element, taking the status from a named element's text. BuildConfigStream fills a format string
 * with one of two values, chosen by whether the status is Enabled.
 */
using System;
using System.IO;
using System.Xml;

public class IStreamSource
{
	[System.Reflection.Obfuscation]
	public enum BucketVersioningInfoStatus
	{
		NA,
		Enabled,
		Suspended,
		Disabled
	}

	private BucketVersioningInfoStatus _Status;
	/// <summary>
	/// Private, so instances come only from CreateEnabled, CreateSuspended and ReadFromXml.
	/// </summary>
	private IStreamSource() { }

	public BucketVersioningInfoStatus GetStatus() { return _Status; }
	private void SetStatus(BucketVersioningInfoStatus value) { _Status = value; }

	public static IStreamSource CreateEnabled()
	{
		var tmp = new IStreamSource();
		tmp.SetStatus(BucketVersioningInfoStatus.Enabled);
		return tmp;
	}
	public static IStreamSource CreateSuspended()
	{
		var tmp = new IStreamSource();
		tmp.SetStatus(BucketVersioningInfoStatus.Suspended);
		return tmp;
	}


	public static IStreamSource ReadFromXml(XmlReader r)
	{
		IStreamSource request = new IStreamSource();
		// If no matching element is read before the end tag or end of input, the result reports
		// NA.
		request.SetStatus(BucketVersioningInfoStatus.NA);

		while (r.Read())
		{
			if (r.NodeType == XmlNodeType.Element)
			{
				var name = r.Name;
				if (name == Resources2.StringTable.GetString6())
				{
					// Enum.Parse throws on text that names no member, so such a document ends the
					// read with an exception instead of a status.
					request._Status = (BucketVersioningInfoStatus)Enum.Parse(
						typeof(BucketVersioningInfoStatus), ObjectTypeChecks.ReadElementText(r));
				}
			}
			// Without the matching end element the loop reads to the end of the input.
			if (r.NodeType == XmlNodeType.EndElement
				&& r.Name == Resources2.StringTable.GetString7())
			{
				break;
			}
		}

		return request;
	}
	public Stream BuildConfigStream()
	{
		// Every status other than Enabled, including NA and Disabled, selects the second value.
		string body = string.Format(Resources2.StringTable.GetString8(),
			this.GetStatus() == BucketVersioningInfoStatus.Enabled ? Resources2.StringTable.GetString10() : Resources2.StringTable.GetString9());
		return ObjectTypeChecks.ToStream(body);
	}
}
