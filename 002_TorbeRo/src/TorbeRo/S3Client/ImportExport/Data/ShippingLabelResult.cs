namespace TorbeRo.S3Client.ImportExport.Data
{
	/// <summary>
	/// Where the shipping label of a job can be fetched.
	/// </summary>
	public class ShippingLabelResult
	{
		public string ShippingLabelURL { get; set; }

		public string Warning { get; set; }
	}
}
