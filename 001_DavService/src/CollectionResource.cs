/*
 * Presents a storage collection as a WebDAV collection resource. Listing it turns each child
 * storage item into a resource through ResourceRouter.CreateResourceAt, using this resource's URI
 * as the base. The root variant is locked against deletion, is marked protected, and reports
 * itself as its own parent.
 */
using System;
using System.Collections.Generic;

using DavService.DAL;

using TorbeRo.Client.IO;

public class CollectionResource2 : ResourceBase, CollectionResource, IResource
{
    public CollectionResource2(DavItem s3Object, Uri resourcePath)
        : base(s3Object, resourcePath)
    {
    }

    /// <summary>
    /// Hides the base method with new and returns child resources, not property names; the depth
    /// argument is not read.
    /// </summary>
    public new IEnumerable<IResource> GetPropertyNames(int depth)
    {
        // A resource that implements IUnknownResource does not exist yet, so it has no children to
        // list.
        if (!IsCreated())
            throw new InvalidOperationException();

        List<IResource> retVal = new List<IResource>();

        foreach (DavItem child in (this.StorageItem as DavCollection).GetItems())
        {
            // Passes true to the router for every child built under this collection's URI.
            retVal.Add(ResourceRouter.CreateResourceAt(GetUri(), child, true));
        }

        return retVal;
    }
}

//The root collection resource
public class RootCollectionResource : CollectionResource2, CollectionResource, IResource
{
    public RootCollectionResource(DavItem s3Object, Uri resourcePath)
        : base(s3Object, resourcePath)
    {
    }

    public override bool IsProtected()
    {
        return true;
    }

    /// <summary>
    /// The root has no separate parent, so it returns itself.
    /// </summary>
    public override CollectionResource GetParent()
    {
        return this;
    }

    public override bool Delete(ref System.Collections.Generic.ICollection<DeleteStatus> deletedStatus)
    {
        // Records 423 (the WebDAV Locked status) with no error element, and reports failure by
        // returning false.
        deletedStatus.Add(new DeleteStatus(this, 423, null));
        return false;
    }
}
