using TorbeRo.Base.HttpUtil;

namespace TorbeRo.Explorer.Console
{
	/// <summary>
	/// The headers the headers dialog made, as a SetHttpHeaders request carries them to each file.
	/// </summary>
	public class HttpHeaderData
	{
		public HttpHeaderData(HeaderDictionary headers)
		{
			Headers = headers;
		}

		public HeaderDictionary Headers { get; private set; }
	}
}
