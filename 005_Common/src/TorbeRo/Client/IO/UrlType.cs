namespace TorbeRo.Client.IO
{
	/// <summary>
	/// The scheme a generated link uses: http, https, or https where the service offers it.
	/// </summary>
	public enum UrlType
	{
		http,
		https,
		sslPreffered
	}
}
