using System;

namespace TorbeRo.Client.Options.HGST
{
	/// <summary>
	/// One controller endpoint of an HGST account.
	/// </summary>
	[Serializable]
	public class HGSTController
	{
		public HGSTController()
		{
		}

		public HGSTController(string endpoint)
		{
			Endpoint = endpoint;
		}

		public string Endpoint { get; set; }
	}
}
