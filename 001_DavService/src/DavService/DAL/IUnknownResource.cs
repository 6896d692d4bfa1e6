namespace DavService.DAL
{
	/// <summary>
	/// Marks a resource for a URI where nothing is stored yet.
	/// </summary>
	public interface IUnknownResource : IResource
	{
	}
}
