namespace TorbeRo.Base.HttpUtil
{
	/// <summary>
	/// How an S3 request names its bucket: Auto lets the client choose (virtual host, or the path
	/// where the host cannot carry the bucket, as with an IP address); Path always puts it in the path.
	/// The S3-compatible clients name path style Rest or VirtualHosting too, and the bucket-in-host
	/// style VHost or BucketInResource.
	/// </summary>
	public enum RequestStyle
	{
		Auto,
		Path,
		Rest = Path,
		VirtualHosting = Path,
		VHost,
		BucketInResource = VHost
	}
}
