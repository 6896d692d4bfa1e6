using TorbeRo.Client.Command.CommandQueue.SerializationItems;

namespace TorbeRo.S3Client.AmazonCloudDrive.Command.SerializationItems
{
	/// <summary>
	/// The saved form of a copy to or from Amazon Cloud Drive.
	/// </summary>
	public abstract class CommandAmazonCloudDriveCopyQueueSerializationItem : QueueSerializationItemBase
	{
	}
}
