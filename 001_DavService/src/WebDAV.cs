/*
 * Hosts the WebDAV endpoint over WCF. DavServiceHost builds one request handler tied to this host
 * and a custom binding made of text encoding plus the WcfHttpTransport HTTP transport, and Open
 * starts listening. Subclasses supply GetResource, which the handler uses to resolve a URI;
 * ResourceServiceHost answers it through ResourceRouter.
 */
using System;

using DavService.DAL;
using System.ServiceModel;
using System.ServiceModel.Description;
using WcfHttpTransport;
using System.ServiceModel.Channels;

using DavConstants = ResourceStrings.DavConstants;

///
/// The main host of dav service
/// 
public abstract class DavServiceHost : IServiceHost
{
    /// <summary>
    /// Each subclass maps a request URI to a resource.
    /// </summary>
    public abstract IResource GetResource(Uri resourceUri);
    private bool isOpened;

    private ServiceHost httpHost;

    public DavServiceHost(Uri address)
    {
        // The single handler instance receives this host, and ServiceHost uses that object for
        // every request.
        DavRequestHandler serviceInstance = new DavRequestHandler(this);
        httpHost = new ServiceHost(serviceInstance);

        // build message encoding element
        CustomBinding messageCustomBinding = new CustomBinding();
        messageCustomBinding.Name = DavConstants.http;

        TextMessageEncodingBindingElement messageBindingElement = new TextMessageEncodingBindingElement();
        // Uses the message version from HttpConstants.
        messageBindingElement.MessageVersion = HttpConstants.DefaultMessageVersion;
        messageCustomBinding.Elements.Add(messageBindingElement);

        // build transport encoding element
        WcfHttpTransport.HttpTransportBindingElement httpTransportBindingElement = new WcfHttpTransport.HttpTransportBindingElement();
        // Added last, because WCF requires the transport element to be the last element of a
        // custom binding.
        messageCustomBinding.Elements.Add(httpTransportBindingElement);

        // add service endpoint
        httpHost.AddServiceEndpoint(

        typeof(DavServiceBase),
        messageCustomBinding,
        address);

    }

    public void Open()
    {
        // Later calls return at once, so the host is opened at most once.
        if (isOpened)
            return;

        // The flag is set before httpHost.Open runs, so it stays set even if that call throws.
        isOpened = true;
        httpHost.Open();
    }
}

///
/// The host that looks resources up through the resource router
/// 
public class ResourceServiceHost : DavServiceHost
{
    public ResourceServiceHost(Uri address) : base(address)
    { }

    public override IResource GetResource(Uri resourceUri)
    {
        // Looks up every URI through the shared ResourceRouter.
        return ResourceRouter.GetResource(resourceUri);
    }
}
