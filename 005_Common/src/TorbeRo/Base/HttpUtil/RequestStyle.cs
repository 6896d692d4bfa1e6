namespace TorbeRo.Base.HttpUtil
{
	/// <summary>
	/// How an S3 request names its bucket: Auto lets the client choose (virtual host, or the path
	/// where the host cannot carry the bucket, as with an IP address); Path always puts it in the path.
	/// </summary>
	public enum RequestStyle
	{
		Auto,
		Path
	}
}
