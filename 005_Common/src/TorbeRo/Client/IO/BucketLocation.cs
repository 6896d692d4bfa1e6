namespace TorbeRo.Client.IO
{
	/// <summary>
	/// Where a new bucket is created; Unspecified leaves it to the service's default.
	/// </summary>
	public enum BucketLocation
	{
		Unspecified
	}
}
