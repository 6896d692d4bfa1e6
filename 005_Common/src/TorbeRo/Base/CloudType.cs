namespace TorbeRo.Base
{
	/// <summary>
	/// The kind of storage an account connects to.
	/// </summary>
	public enum CloudType
	{
		FileSystem,
		Amazon,
		Azure,
		Rackspace,
		Ninefold,
		EMC,
		GoogleCloudStorage
	}
}
