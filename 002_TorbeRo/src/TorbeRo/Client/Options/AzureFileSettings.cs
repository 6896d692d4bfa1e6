using System;
using TorbeRo.Base;

namespace TorbeRo.Client.Options
{
	/// <summary>
	/// Settings of an Azure file storage account.
	/// </summary>
	[Serializable]
	public class AzureFileSettings : AzureSettings
	{
		public AzureFileSettings()
		{
			CloudType = CloudType.AzureFile;
		}
	}
}
