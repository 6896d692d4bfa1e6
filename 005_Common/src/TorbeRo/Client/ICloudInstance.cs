namespace TorbeRo.Client
{
	/// <summary>
	/// The account an item belongs to, as the item hands it out: its root folder.
	/// </summary>
	public interface ICloudInstance
	{
		Bucket ConnectedBucket { get; }
	}
}
