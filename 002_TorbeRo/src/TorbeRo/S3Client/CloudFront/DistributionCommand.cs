using TorbeRo.Client.Command;

namespace TorbeRo.S3Client.CloudFront
{
	/// <summary>
	/// Creates, changes or deletes a distribution of the source folder's account as a properties
	/// dialog asked (Parameters: a DistributionUpdateRequest, or the DistributionRequestBase of the
	/// one to delete).
	/// </summary>
	public class DistributionCommand : ExecutableCommand
	{
		public DistributionCommand(CommandType commandType, StorageItem source)
			: base(commandType, source, null)
		{
		}

		public static bool IsDistributionCommand(CommandType type)
		{
			return type >= CommandType.CreateDistribution && type <= CommandType.DeleteStreamingDistribution;
		}

		protected override void RunInternal()
		{
			var request = (DistributionRequestBase)Parameters;
			var factory = new DistributionFactory(request.Context);
			bool streaming = CommandType >= CommandType.CreateStreamingDistribution;
			switch (CommandType)
			{
				case CommandType.CreateDistribution:
				case CommandType.CreateStreamingDistribution:
					factory.Create((DistributionUpdateRequest)request, streaming);
					break;
				case CommandType.UpdateDistribution:
				case CommandType.UpdateStreamingDistribution:
					factory.Update(((DistributionUpdateRequest)request).LoggingSetting.GetId(), (DistributionUpdateRequest)request, streaming);
					break;
				default:
					factory.Delete(request.Id, streaming);
					break;
			}
		}

		public override string ToString()
		{
			return CommandType + " " + Source;
		}
	}
}
