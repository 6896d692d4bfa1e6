namespace TorbeRo.S3Client.ImportExport
{
	/// <summary>
	/// What the Import/Export client signs its requests with: the account's access key and secret.
	/// </summary>
	public class ClientConfig
	{
		public ClientConfig(string accessKey, string secretKey)
		{
			AccessKey = accessKey;
			SecretKey = secretKey;
		}

		public string AccessKey { get; private set; }

		public string SecretKey { get; private set; }
	}
}
