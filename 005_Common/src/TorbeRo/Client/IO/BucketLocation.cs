namespace TorbeRo.Client.IO
{
	/// <summary>
	/// The region a new bucket is created in.
	/// </summary>
	public enum BucketLocation
	{
		Unspecified,
		US,
		WestUS,
		USWest1,
		EU
	}
}
