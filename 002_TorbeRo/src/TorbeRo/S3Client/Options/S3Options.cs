using System;
using TorbeRo.S3Client.S3;

namespace TorbeRo.S3Client.Options
{
	/// <summary>
	/// Amazon S3 transfer options kept in the settings file.
	/// </summary>
	[Serializable]
	public class S3Options
	{
		private static S3Options s_instance = new S3Options();

		public static S3Options Instance
		{
			get { return s_instance; }
		}

		public static void SetInstance(S3Options value)
		{
			s_instance = value;
		}

		public ServerSideEncryption SSEKeyType { get; set; }
	}
}
