using System;

namespace TorbeRo.S3Client.AmazonCloudDrive
{
	/// <summary>
	/// Amazon Cloud Drive options kept in the settings file.
	/// </summary>
	[Serializable]
	public class AmazonCloudDriveOptions
	{
		private static AmazonCloudDriveOptions s_instance = new AmazonCloudDriveOptions();

		public static AmazonCloudDriveOptions Instance
		{
			get { return s_instance; }
		}

		public static void SetInstance(AmazonCloudDriveOptions value)
		{
			s_instance = value;
		}
	}
}
