using System; using System.Collections.Generic; using System.IO; using System.ServiceModel; using System.ServiceModel.Channels; using System.Xml.Linq; using DavService.DAL;

public interface IResource
{
	Uri Location();

	bool IsCollection();

	bool IsReadOnly();

	bool IsLocked();

	CollectionResource AsCollection();

	IEnumerable<IPropertyName> GetPropertyNames(int depth);

	IEnumerable<IPropertyValue> GetPropertyValues(IEnumerable<IPropertyName> names);

	/// <summary>
	/// The collection is passed by reference, so the implementation may replace it, not only add to
	/// it.
	/// </summary>
	bool ApplyDeletes(ref ICollection<DeleteStatus> statuses);

	CollectionResource AsCollectionView();

	IResource Snapshot();

	IResource WriteContent(long offset, Stream stream);

	void SetContent(Stream stream);
}

/// <summary>
/// This redeclaration hides the base member with a different element type. A call through IResource
/// returns property names; a call through this interface returns resources.
/// </summary>
public interface CollectionResource : IResource
{
	new IEnumerable<IResource> GetPropertyNames(int depth);
}

/// <summary>
/// Each Action is a WebDAV or HTTP method name. Taking the raw Message leaves reading headers and
/// body to the implementation.
/// </summary>
[ServiceContract]
internal interface DavServiceBase
{
	[OperationContract(Action = "OPTIONS")]
	void Options(Message message);

	[OperationContract(Action = "PROPFIND")]
	void PropFind(Message message);

	[OperationContract(Action = "PROPPATCH")]
	void PropPatch(Message message);

	[OperationContract(Action = "MKCOL")]
	void MakeCollection(Message message);

	[OperationContract(Action = "PUT")]
	void Put(Message message);

	[OperationContract(Action = "COPY")]
	void Copy(Message message);

	[OperationContract(Action = "MOVE")]
	void Move(Message message);

	[OperationContract(Action = "DELETE")]
	void Delete(Message message);

	[OperationContract(Action = "HEAD")]
	void Head(Message message);

	[OperationContract(Action = "GET")]
	void Get(Message message);

	[OperationContract(Action = "LOCK")]
	void Lock(Message message);

	[OperationContract(Action = "UNLOCK")]
	void Unlock(Message message);
}

public interface IServiceHost
{
	IResource Resolve(Uri uri);
}

namespace DavService.DAL
{
	public interface IPropertyName
	{
		IResource Resource { get; }

		XName Name { get; }
	}

	public interface IPropertyValue : IPropertyName
	{
		XElement Value { get; }

		int Status { get; }
	}
}
