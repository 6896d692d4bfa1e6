/*
 * Stands for a URI where no resource exists yet. Reading properties, downloading and deleting
 * throw. Creation goes through ResourceHelper.MakeResource. Put is handed to a FileResource built
 * over the same storage item and URI, so the file write path handles the upload.
 */
using System;
using System.Collections.Generic;

using DavService.DAL;

using TorbeRo.Client.IO;
using DavConstants = ResourceStrings.DavConstants;

public class UnknownResource : ResourceBase, IUnknownResource, IResource
{
    public UnknownResource(DavItem s3Object, Uri resourcePath)
        : base(s3Object, resourcePath)
    {
    }

    public override bool Delete(ref ICollection<DeleteStatus> deletedStatus)
    {
        // Nothing exists at this address, so there is nothing to delete.
        throw new NotSupportedException();
    }

    #region IResource implementation

    public override IEnumerable<IPropertyName> GetPropertyNames(int depth)
    {
        // Throws because a resource that does not exist has no properties.
        throw new InvalidOperationException();
    }

    public override IEnumerable<IPropertyValue> GetPropertyValues(IEnumerable<IPropertyName> propertyNames)
    {
        throw new InvalidOperationException();
    }

    #endregion

    public override CollectionResource CreateCollection()
    {
        object o = ResourceHelper.MakeResource(this, DavConstants.Collection);
        // The as-cast yields null whenever MakeResource returns null or a non-collection.
        return o as CollectionResource;
    }

    public override IResource CreateFile()
    {
        return ResourceHelper.MakeResource(this, DavConstants.File);
    }

    public override IResource Put(long contentLength, System.IO.Stream body)
    {
        // The new FileResource writes the body and then releases itself through ResourceBase.Put,
        // returning itself as the created resource.
        return new FileResource(StorageItem, GetUri()).Put(contentLength, body);
    }

    public override void Get(System.IO.Stream data)
    {
        throw new InvalidOperationException();
    }
}
