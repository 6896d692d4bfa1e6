using System;

using DavService.DAL;
using System.IO;

using TorbeRo.Client.IO;

/// <summary>
/// A single stored file; reads go through the temp folder and writes through the router.
/// </summary>
public class FileResource : ResourceBase
{
    public FileResource(DavItem s3Object, Uri resourcePath)
        : base(s3Object, resourcePath)
    {
    }

    public override void Get(Stream data)
    {
        ResourceHelper.DownloadFile(this, data);
    }

    public override IResource Put(long contentLength, Stream body)
    {

        try
        {
            // Writes only when the request carries a body. Write errors are passed on to the
            // caller.
            if (WcfHttpTransport.WebOperationContext.HttpRequest.HasEntityBody)
            {
                ResourceRouter.WriteRange(contentLength, this, body);
            }
        }
        catch
        {
            throw;
        }

        return base.Put(contentLength, body);
    }
}
