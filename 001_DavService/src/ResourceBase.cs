using System;
using System.Collections.Generic;
using System.Xml.Linq;

using DavService.DAL;
using System.IO;

using TorbeRo.Client.IO;
using DavConstants = ResourceStrings.DavConstants;

/// <summary>
/// Base for all resources: it keeps the URI and the backing storage item and supplies the default
/// WebDAV behaviour. Properties are computed on request, deletion and release go through
/// ResourceRouter, and creation, download and upload are refused unless a subclass overrides them.
/// </summary>
public abstract class ResourceBase : IResource
{
    private Uri address;
    /// <summary>
    /// Public so that helpers can reach it; ResourceHelper.DownloadFile reads it through a
    /// FileResource cast.
    /// </summary>
    public DavItem StorageItem;

    public ResourceBase(DavItem s3Object, Uri resourcePath)
    {
        this.address = resourcePath;
        this.StorageItem = s3Object;
    }

    /// <summary>
    /// Get the address of resource
    /// </summary>
    /// <returns></returns>
    public Uri GetUri()
    {
        return this.address;
    }

    /// <summary>
    /// to tell whether the resource already exists
    /// </summary>
    /// <returns></returns>
    public bool IsCreated()
    {
        // Existence is decided by type alone: any resource implementing IUnknownResource counts as
        // not created.
        return !(this is IUnknownResource);
    }

    public virtual bool IsProtected()
    {
        return false;
    }

    /// <summary>
    /// to tell whether the resource is a collection
    /// </summary>
    /// <returns></returns>
    public bool IsCollection()
    {
        // Decided by type: a resource is a collection only if it implements the CollectionResource
        // interface.
        return this is CollectionResource;
    }

    #region IResource implementation

    public virtual CollectionResource GetParent()
    {

        // Looks up the parent by URI through ResourceHelper; the result is null when that resource
        // is not a collection.
        return ResourceHelper.GetResourceParent(this);
    }

    public virtual IEnumerable<IPropertyName> GetPropertyNames(int depth)
    {
        // Returns the same ten names for every resource; depth is not read.
        List<IPropertyName> retVal = new List<IPropertyName>();

        retVal.Add(new PropertyName(this, XName.Get(DavConstants.CreationDate)));
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.ETag)));
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.GetContentLength)));
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.DisplayName)));
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.GetContentType)));
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.GetContentLanguage)));
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.GetLastModified)));
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.ResourceType)));
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.LockDisCovery)));            //for locking
        retVal.Add(new PropertyName(this, XName.Get(DavConstants.SupportedLock)));            //for locking

        return retVal;
    }

    public virtual IEnumerable<IPropertyValue> GetPropertyValues(IEnumerable<IPropertyName> propertyNames)
    {
        List<IPropertyValue> retVal = new List<IPropertyValue>();

        // Produces exactly one value per requested name. Names without a case below, such as the
        // ETag name, keep status 404 with empty text content.
        foreach (IPropertyName propertyName in propertyNames)
        {
            // lookup value based on resource and property name.
            object o = string.Empty;
            int status = 404;
            // XName.ToString gives "{namespace}local" for a namespaced name, so each constant must
            // match that exact form to be recognised.
            switch (propertyName.Name.ToString())
            {
                //creationdate
                case DavConstants.CreationDate:
                    // Reports the current time in UTC rather than a stored creation time.
                    DateTime dt = DateTime.Now;
                    DateTime CreationDate = dt.ToUniversalTime();
                    o = CreationDate.ToString(DavConstants.DateFormat);
                    status = 200;
                    break;

                //displayname
                case DavConstants.DisplayName:
                    // Only files get a display name; other items fall through with status 404.
                    if (StorageItem.GetObjectType() != ObjectType.File)
                        break;
                    o = StorageItem.Name();
                    status = 200;
                    break;

                //getcontenttype
                case DavConstants.GetContentType:
                    // Buckets report application/xml; every other item type reports octet-stream.
                    if (StorageItem.GetObjectType() != ObjectType.Bucket)
                        o = DavConstants.OctectStream;
                    else
                        o = DavConstants.ApplicationXml;
                    status = 200;
                    break;

                //getlastmodified
                case DavConstants.GetLastModified:
                    // Reports the current local time, formatted with the GMT pattern.
                    o = System.DateTime.Now.ToString(DavConstants.DateGMTFormat);
                    status = 200;
                    break;

                case DavConstants.LockDisCovery:
                    if (StorageItem.GetObjectType() == ObjectType.File)
                    {
                        // A file gets an empty element, since null content adds nothing. Other
                        // items get a nested lockdiscovery element with no namespace. Both report
                        // 200.
                        o = null;
                    }
                    else
                    {
                        o = new XElement("lockdiscovery");
                    }
                    status = 200;
                    break;
            }

            // Wraps the content in an element named after the property: string.Empty gives an
            // element with empty text, and null gives an element with no content.
            PropertyValue value2 = new PropertyValue(this, propertyName.Name, new XElement(propertyName.Name, o), status);
            retVal.Add(value2);
        }

        return retVal;
    }

    public virtual bool Delete(ref ICollection<DeleteStatus> deletedStatus)
    {
        // The router decides the outcome and may append entries to deletedStatus.
        return ResourceRouter.DeleteResource(this, ref deletedStatus);
    }

    #endregion

    ///
    /// create the collection in the specifed address
    /// 
    public virtual CollectionResource CreateCollection()
    {
        // Refused by default; UnknownResource overrides this.
        throw new InvalidOperationException();
    }

    public virtual IResource CreateFile()
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// FileResource calls this after writing, so every successful Put ends with the router
    /// releasing the resource. This returns the same object.
    /// </summary>
    public virtual IResource Put(long contentLength, Stream body)
    {
        ResourceRouter.ReleaseResource(this);
        return this;
    }

    public virtual void Get(Stream data)
    {
        // Refused unless overridden; FileResource overrides it to download the file.
        throw new NotSupportedException();
    }
}
