/*
 * Serves WebDAV and HTTP requests as a WCF service. Each public Handle method resolves the request
 * URL to an IResource through mConfig, then sets the response status code through small helper
 * methods, or writes a body. Request and response objects come from
 * WcfHttpTransport.WebOperationContext on every access instead of being stored. PROPFIND builds a
 * multi-status XML document from resource property names and values and sends it through
 * WriteDAVResult. Failures from the resources are mapped to HTTP codes: InvalidOperationException
 * becomes 405 and other exceptions become 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using DavService;
using DavService.DAL;

/// <summary>
/// One instance serves all requests concurrently, so per-request data is read through the
/// HttpRequest and HttpResponse properties. The only field, mConfig, is set once in the constructor
/// and only read afterwards.
/// </summary>
[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
internal class DavRequestHandler : DavServiceBase
{
    private IServiceHost mConfig;

    private HttpListenerRequest HttpRequest
    {
        get { return WcfHttpTransport.WebOperationContext.HttpRequest; }
    }
    private HttpListenerResponse HttpResponse
    {
        get { return WcfHttpTransport.WebOperationContext.HttpResponse; }
    }
    public DavRequestHandler(IServiceHost config)
    {
        mConfig = config;
    }

    public void HandleLock(System.ServiceModel.Channels.Message reqMesg)
    {
        mConfig.GetResource(HttpRequest.Url);
    }

    public void HandleHead(System.ServiceModel.Channels.Message reqMesg)
    {
        IResource rsource = mConfig.GetResource(HttpRequest.Url);
        // A resource that has not been created gets 404. Otherwise the status is left unchanged
        // and no body is written.
        if (rsource.IsCreated() == false)
        {
            OnNotFoundRequest();
        }
    }

    public void HandleTrace(System.ServiceModel.Channels.Message reqMesg)
    {
        mConfig.GetResource(HttpRequest.Url);
    }
    public void HandleConnect(System.ServiceModel.Channels.Message reqmsg)
    {
        mConfig.GetResource(HttpRequest.Url);
    }
    public void HandleUnlock(System.ServiceModel.Channels.Message reqmsg)
    {
        mConfig.GetResource(HttpRequest.Url);
    }
    public void HandleExists(System.ServiceModel.Channels.Message reqmsg)
    {
            
        IResource rsource = mConfig.GetResource(HttpRequest.Url);
       if (rsource.IsCreated() == false)
        {
            OnNotFoundRequest();                    
        }
    }

    /// <summary>
    /// Sends resultXml as a 207 response with UTF-8 encoding and chunked transfer, because the body
    /// length is not known before the XML is written.
    /// </summary>
    private void WriteDAVResult(XElement resultXml)
    {
        try
        {
            HttpResponse.StatusCode = 207;
            HttpResponse.ContentType = ResourceStrings.DavConstants.Q();
            HttpResponse.ContentEncoding = System.Text.Encoding.UTF8;
            HttpResponse.SendChunked = true;
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = System.Text.Encoding.UTF8;
            // Disposing the writer at the end of the using block must not close
            // HttpResponse.OutputStream, which belongs to the listener response.
            settings.CloseOutput = false;
            using (XmlWriter writer = XmlWriter.Create(HttpResponse.OutputStream, settings))
            {
                resultXml.WriteTo(writer);
            }
        }
        catch { }

    }

    /// <summary>
    /// Each helper below only sets the status code; headers and body are left to the caller.
    /// </summary>
    private void OnCreatedSuccessful()
    {
        HttpResponse.StatusCode = 201;
    }
    private void OnNonContentRequest()
    {
        HttpResponse.StatusCode = 204;
    }
    private void OnForbiddenRequest()
    {
        HttpResponse.StatusCode = 403;
    }
    private void OnNotFoundRequest()
    {
        HttpResponse.StatusCode = 404;
    }
    private void OnMethodNotAllowdRequest()
    {
        HttpResponse.StatusCode = 405;
    }
    private void OnConflictRequest()
    {
        HttpResponse.StatusCode = 409;
    }
    private void OnInternalServerErrorRequest()
    {
        HttpResponse.StatusCode = 500;
    }
    public void HandleDelete(System.ServiceModel.Channels.Message reqmsg)
    {
        IResource res = mConfig.GetResource(HttpRequest.Url);
        // The header named by DavConstants.q() is turned into depth. A missing or empty header, or
        // one containing DavConstants.R() in any case, gives -1; exactly DavConstants.r() gives 1;
        // any other value gives 0.
        int depth = string.IsNullOrEmpty(HttpRequest.Headers[ResourceStrings.DavConstants.q()]) || HttpRequest.Headers[ResourceStrings.DavConstants.q()].IndexOf(ResourceStrings.DavConstants.R(), StringComparison.InvariantCultureIgnoreCase) >= 0
            ? -1 : HttpRequest.Headers[ResourceStrings.DavConstants.q()] == ResourceStrings.DavConstants.r() ? 1 : 0;
        // A collection is deleted only when depth is -1; any explicit other depth on a collection
        // is refused with 403 before Delete is called.
        if (res is CollectionResource && depth != -1)
        {
            OnForbiddenRequest();
            return;
        }
        System.Collections.Generic.ICollection<DeleteStatus> ds = new System.Collections.ObjectModel.Collection<DeleteStatus>();
        bool bSuccess = false;
        try
        {
            // Delete receives ds by reference and returns whether it succeeded; the collected
            // statuses are not written to the response.
            bSuccess = res.Delete(ref ds);
        }
        catch (InvalidOperationException)
        {
            OnMethodNotAllowdRequest();
            return;
        }
        catch
        {
            OnInternalServerErrorRequest();
            return;
        }
        // If the delete returns false, the request is refused with 403.
        if (bSuccess)
        {
            OnNonContentRequest();
        }
        else
        {
            OnForbiddenRequest();
        }
    }
    public void HandleGet(System.ServiceModel.Channels.Message reqmsg)
    {
        try
        {
            IResource resource = mConfig.GetResource(HttpRequest.Url);
            if (resource.IsCreated() == false)
            {
                OnNotFoundRequest();
                return;
            }
            // The resource writes its content directly into the output stream, so the length is
            // not known in advance and chunked transfer is used.
            HttpResponse.SendChunked = true;
            HttpResponse.ContentType = ResourceStrings.DavConstants.K();
            resource.Get(HttpResponse.OutputStream);
        }
        catch (InvalidOperationException)
        {
            OnMethodNotAllowdRequest();
        }
        catch
        {
            OnInternalServerErrorRequest();
        }
    }
   public void HandleMkcol(System.ServiceModel.Channels.Message reqmsg)
    {
        IResource res = mConfig.GetResource(HttpRequest.Url);
        try
        {
            // CreateCollection returns the new collection, or null when it cannot be created,
            // which is answered with 409.
            CollectionResource parentRes = res.CreateCollection();
            if (parentRes != null)
            {
                OnCreatedSuccessful();//创建文件夹返回成功
                return;
            }
            OnConflictRequest();
        }
        catch (InvalidOperationException)
        {
            OnMethodNotAllowdRequest();
        }
        catch
        {
            OnInternalServerErrorRequest();
        }
    }
    public void HandleOptions(System.ServiceModel.Channels.Message reffer)
    {
            IResource rsource = mConfig.GetResource(HttpRequest.Url);
        // The header named by DavConstants.S() gets one of three values: DavConstants.s() for a
        // resource not yet created, T() for a protected one, and t() otherwise.
        if (rsource.IsCreated() == false)
        {
            HttpResponse.AddHeader(ResourceStrings.DavConstants.S(), ResourceStrings.DavConstants.s());//未知资源类型
        }
        else if(rsource.IsProtected())
        {
            HttpResponse.AddHeader(ResourceStrings.DavConstants.S(),ResourceStrings.DavConstants.T() );
        }
        else
        {
            HttpResponse.AddHeader(ResourceStrings.DavConstants.S(), ResourceStrings.DavConstants.t());
        }
        if (rsource is CollectionResource)
        {
            HttpResponse.ContentType = ResourceStrings.DavConstants.k();
        }
        // These two headers are added for every resource, whatever its state.
        HttpResponse.AddHeader(ResourceStrings.DavConstants.U(), ResourceStrings.DavConstants.r());  
        HttpResponse.AddHeader(ResourceStrings.DavConstants.u(),ResourceStrings.DavConstants.U());
        HttpResponse.SendChunked = false;
    }
    
    public void HandlePropFind(System.ServiceModel.Channels.Message reqmsg)
    {
        XElement ogb = null, resultXml = null;
        // The body is optional; without one, ogb stays null and SetLocked becomes true below, so
        // the request falls into the property-value branch.
        if (HttpRequest.HasEntityBody)
        {
            using (XmlReader reader = XmlReader.Create(HttpRequest.InputStream))
            {
                ogb = XElement.Load(reader);
            }
        }
		IResource resource  =  mConfig.GetResource(HttpRequest.Url);
         if(resource.IsCreated()==false)
        {
               OnNotFoundRequest();
               return;
        }
        int depth = string.IsNullOrEmpty(HttpRequest.Headers[ResourceStrings.DavConstants.q()]) || HttpRequest.Headers[ResourceStrings.DavConstants.q()].IndexOf(ResourceStrings.DavConstants.R(), StringComparison.InvariantCultureIgnoreCase) >= 0
                    ? -1 : HttpRequest.Headers[ResourceStrings.DavConstants.q()] == ResourceStrings.DavConstants.r() ? 1 : 0;
        // PROPFIND requires an explicit depth header, so depth -1 (missing header, or one
        // containing DavConstants.R()) is answered with 405.
        if (depth == -1)
        {
            OnMethodNotAllowdRequest();
            return;
        }
        bool NeedSetValue = false, NeedRemoveValue = false;
        bool SetLocked = ogb == null;
        XmlNamespaceManager mr = new XmlNamespaceManager(new NameTable());
        mr.AddNamespace(ResourceStrings.DavConstants.V(), ResourceStrings.DavConstants.v());
        if (ogb != null)
        {
            // Collects the names of the elements the XPath DavConstants.W() selects from the body,
            // using the prefix DavConstants.V() mapped to namespace DavConstants.v(). These names
            // decide which of the three result branches below run.
            var xml = ogb.XPathSelectElements(ResourceStrings.DavConstants.W(), mr).Cast<XElement>().Select(xe => xe.Name);
            NeedSetValue = xml.Contains(ResourceStrings.DavConstants.w());
            NeedRemoveValue = xml.Contains(ResourceStrings.DavConstants.X());
            SetLocked = xml.Contains(ResourceStrings.DavConstants.x());
        }
        // The three branches below each assign resultXml, so when several flags are set the last
        // one run wins: NeedRemoveValue over SetLocked over NeedSetValue.
        if (NeedSetValue)
        {
            IEnumerable<IPropertyName> propNames = resource.GetPropertyNames(depth);
            // One DavConstants.z() element per resource holds its local path and an
            // DavConstants.aa() block. That block lists each property name as an empty element and
            // has the fixed status text DavConstants.ab().
            resultXml = new XElement(ResourceStrings.DavConstants.Y(), propNames.GroupBy(p => p.Resource).Select(grp =>
                    new XElement(ResourceStrings.DavConstants.z(),
                        new XElement(ResourceStrings.DavConstants.aA(), grp.Key.GetUri().LocalPath),
                        new XElement(ResourceStrings.DavConstants.aa(),
                            new XElement(ResourceStrings.DavConstants.X(), grp.Select(p => new XElement(p.Name))),
                            new XElement(ResourceStrings.DavConstants.aB(),new XText(ResourceStrings.DavConstants.ab()))))));
        }
        if (SetLocked)
        {
                    List<IResource> reses = new List<IResource>();
                    reses.Add(resource);
                    if (resource is CollectionResource)
                    { 
                            if (depth == 1)
                            {
                                // At depth 1, a collection adds the items its
                                // GetPropertyNames(depth) returns to the list. At depth 0 only the
                                // requested resource is queried.
                                reses.AddRange((resource as CollectionResource).GetPropertyNames(depth));
                            }
                    }
                    List<IPropertyValue> propVals = new List<IPropertyValue>();
                    foreach (var item in reses)
                    {
                             // For each resource, the values of all its property names are
                             // fetched, and the values themselves become the listed elements.
                             propVals.AddRange(item.GetPropertyValues(item.GetPropertyNames(depth)));
                    }
                      resultXml = new XElement(ResourceStrings.DavConstants.Y(),
                            propVals.GroupBy(p => p.Resource).Select(
                            grp => new XElement(ResourceStrings.DavConstants.z(),
                            new XElement(ResourceStrings.DavConstants.aA(), grp.Key.GetUri().LocalPath),
                            new XElement(ResourceStrings.DavConstants.aa(),
                            new XElement(ResourceStrings.DavConstants.X(), grp.Select(p => p.Value)),
                            new XElement(ResourceStrings.DavConstants.aB(),new XText(ResourceStrings.DavConstants.ab()))))));
        }
        if (NeedRemoveValue)
        {
            List<IResource> reses = new List<IResource>();
            reses.Add(resource);
            if (resource is CollectionResource)
            {
                if (depth == 1)
                {
                    reses.AddRange((resource as CollectionResource).GetPropertyNames(depth));
                }
            }
            List<IPropertyValue> propVals = new List<IPropertyValue>();
            foreach (var item in reses)
            {
                // Only the properties named by the elements the XPath DavConstants.y() selects
                // from the body are requested, rebuilt as PropertyName objects bound to each
                // resource.
                IEnumerable<IPropertyName> propNames = from xe in ogb.XPathSelectElements(ResourceStrings.DavConstants.y(), mr) select new PropertyName(item, xe.Name);
                propVals.AddRange(item.GetPropertyValues(propNames));
            }
            // Within each resource, values are grouped by status in ascending order, one
            // DavConstants.aa() block per status. Status 200 lists the values with text ab(); any
            // other status lists empty named elements, with ac() for 404 and aC() for the rest.
            // For example, two found properties and one missing give a 200 block followed by a 404
            // block.
            resultXml = new XElement(ResourceStrings.DavConstants.Y(),
                propVals.GroupBy(p => p.Resource).Select(grp => new XElement(ResourceStrings.DavConstants.z(),
                new XElement(ResourceStrings.DavConstants.aA(), grp.Key.GetUri().LocalPath),
                grp.OrderBy(p => p.Status).GroupBy(p => p.Status).Select(xe => //按照状态进行分类
                    new XElement(ResourceStrings.DavConstants.aa(),
                        new XElement(ResourceStrings.DavConstants.X(), xe.Key != 200 ? xe.Select(p => new XElement(p.Name)) : xe.Select(p => p.Value)),
                        new XElement(ResourceStrings.DavConstants.aB(),(xe.Key == 200)?new XText(ResourceStrings.DavConstants.ab()):(xe.Key==404)?new XText(ResourceStrings.DavConstants.ac()):new XText(ResourceStrings.DavConstants.aC())))))));
        }
        // resultXml stays null when a body is present but none of its selected names matched the
        // three flags; such a request gets 403.
        if (resultXml != null)
        {
            WriteDAVResult(resultXml);
        }
        else
        {
            OnForbiddenRequest();
        }
    }
    public void HandlePut(System.ServiceModel.Channels.Message reqmsg)
    {
        //通过url获得相应的对象
        IResource resource = mConfig.GetResource(HttpRequest.Url);
        // Content cannot be written to a collection, so PUT on one is refused with 405.
        if (resource is CollectionResource)
        {
            OnMethodNotAllowdRequest();
            return;
        }

        try
        {
            // The header named by DavConstants.Z() must hold a number. A missing or non-numeric
            // value makes long.Parse throw, which the catch turns into 500.
            long ft = long.Parse(HttpRequest.Headers[ResourceStrings.DavConstants.Z()]);
            resource.Put(ft, HttpRequest.InputStream);
        }
        catch
        { OnInternalServerErrorRequest(); }

    }
}
