/*
 * Declares the contracts of a WebDAV-style service. IResource and its CollectionResource subtype
 * model addressable items that carry properties, content and child creation. IServiceHost maps a
 * Uri to an IResource. DavServiceBase is a WCF service contract in which each operation receives
 * the raw Message; WCF picks the operation whose Action string matches the request, so the method
 * name plays no part in dispatch. IPropertyName and IPropertyValue pair a resource with an
 * XML-qualified property name and, for values, an XElement and an int status.
 */
using System; using System.Collections.Generic; using System.IO; using System.ServiceModel; using System.ServiceModel.Channels; using System.Xml.Linq; using DavService.DAL;

public interface IResource
{
	Uri GetUri();

	bool IsCollection();

	bool IsProtected();

	bool IsCreated();

	CollectionResource GetParent();

	IEnumerable<IPropertyName> GetPropertyNames(int depth);

	IEnumerable<IPropertyValue> GetPropertyValues(IEnumerable<IPropertyName> names);

	/// <summary>
	/// statuses is passed by ref, so the implementation may replace the caller's collection as well
	/// as add entries to it.
	/// </summary>
	bool Delete(ref ICollection<DeleteStatus> statuses);

	CollectionResource CreateCollection();

	IResource CreateFile();

	IResource Put(long offset, Stream stream);

	void Get(Stream stream);
}

public interface CollectionResource : IResource
{
	/// <summary>
	/// Declared with new, so it hides rather than overrides the inherited GetPropertyNames; which
	/// one runs depends on the static type the caller holds.
	/// </summary>
	new IEnumerable<IResource> GetPropertyNames(int depth);
}

[ServiceContract]
internal interface DavServiceBase
{
	[OperationContract(Action = "OPTIONS")]
	void HandleOptions(Message message);

	[OperationContract(Action = "PROPFIND")]
	void HandlePropFind(Message message);

	[OperationContract(Action = "PROPPATCH")]
	void HandleTrace(Message message);

	[OperationContract(Action = "MKCOL")]
	void HandleMkcol(Message message);

	[OperationContract(Action = "PUT")]
	void HandlePut(Message message);

	[OperationContract(Action = "COPY")]
	void HandleConnect(Message message);

	[OperationContract(Action = "MOVE")]
	void HandleExists(Message message);

	[OperationContract(Action = "DELETE")]
	void HandleDelete(Message message);

	[OperationContract(Action = "HEAD")]
	void HandleHead(Message message);

	[OperationContract(Action = "GET")]
	void HandleGet(Message message);

	[OperationContract(Action = "LOCK")]
	void HandleLock(Message message);

	[OperationContract(Action = "UNLOCK")]
	void HandleUnlock(Message message);
}

public interface IServiceHost
{
	IResource GetResource(Uri uri);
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
