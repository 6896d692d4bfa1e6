/*
 * Maps request URIs to resource objects backed by a storage hierarchy of buckets, folders and
 * files. GetResource parses the URI, walks from a root bucket through FromUri one path segment at
 * a time, and hands the found item to ResourceFromBucket. ResourceFromBucket picks the resource
 * class from the item's object type. Shared static state holds the base path, user name and
 * password set through the setters, plus StorageSettings, created once on first use. The static
 * constructor configures and saves the network proxy before any member is used. Writing and
 * deleting are delegated to the item when it is a ContentResource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Configuration;
using TorbeRo.Client.IO;
using TorbeRo.Client.Options;
using DavService.DAL;

internal class ResourceRouter
{
    private static StorageSettings mSFactory;
    private static string mBasePath;
    private static string mUserName;
    private static string mPassword;
    /// <summary>
    /// 构造函数，初始化配置信息
    /// </summary>
    static ResourceRouter()
    {
        ProxySettingsWriter proxy = AppConfig.GetInstance().GetNetworkSettings().Proxy;
        proxy.SetUseProxy(true);
        proxy.SetUseDefault(true);
        // The proxy host comes from the ProxyHost app setting, falling back to DavConstants.o();
        // the port is always 8080.
        proxy.SetAddress(ConfigurationManager.AppSettings["ProxyHost"] ?? ResourceStrings.DavConstants.o());
        proxy.SetPort(8080);
        proxy.SetUseAuthentication(true);
        proxy.SetUser(ResourceStrings.DavConstants.P());
        proxy.SetPassword(ResourceStrings.DavConstants.p());
        proxy.Save();
    }
    public static StorageSettings GetServer()
    {
        // The settings are built only on the first call, so values given to SetBasePath,
        // SetUserName or SetPassword after that have no effect on the cached instance.
        if (mSFactory == null)
        {
            mSFactory = new StorageSettings();
            mSFactory.SetAccessKey(GetBasePath());
            mSFactory.AwsSecret = GetUserName();
            mSFactory.CreateFolder(GetPassword());
        }
        return mSFactory;
    }
    public static IResource CreateResourceAt(Uri accountUri, DavItem item, bool exists)
    {
        // A null item keeps the URI unchanged. Otherwise the URI is resolved against accountUri
        // with the item's name plus DavConstants.M() as a relative reference.
        Uri newAccountUri = item == null ? accountUri : new Uri(accountUri, item.Name() + ResourceStrings.DavConstants.M());
        return ResourceFromBucket(newAccountUri, item, exists);
    }
    public static string GetBasePath()
    {
        return mBasePath;
    }
    public static void SetBasePath(string value)
    {
        mBasePath = value;
    }
    public static string GetUserName()
    {
        return mUserName;
    }
    public static void SetUserName(string value)
    {
        mUserName = value;
    }
    public static string GetPassword()
    {
        return mPassword;
    }
    public static void SetPassword(string value)
    {
        mPassword = value;
    }

    //根据url获得file或者dir的方法
    private static DavItem FromUri(DavItem currentVirtualDir, string path, out bool isObjectExist)
    {
        // Only segments[0] is matched on each call; the remaining segments are rejoined with
        // DavConstants.M() and split on '/' again in the recursive call.
        List<string> segments = new List<string>(path.Split('/'));
        isObjectExist = true;
        DavItem[] matches;

        if (currentVirtualDir is DavCollection)
        {
            matches = (currentVirtualDir as DavCollection).FindChildren(segments[0]);
        }
        else
        {
            // Reaching a non-collection stops the walk there, even when segments remain.
            return currentVirtualDir;
        }
        // When no child matches, the flag is set to false and the result of NewChild for the segment is
        // returned, so callers can still build a resource for a path that does not exist.
        if (matches.Length == 0)
        {
            isObjectExist = false;
            return (currentVirtualDir as DavCollection).NewChild(segments[0]);
        }
        // When several children match a segment, only the first is followed.
        DavItem currentOb = matches[0];
        if (segments.Count == 1)
            return currentOb;
        segments.RemoveAt(0);
        return FromUri(currentOb, string.Join(ResourceStrings.DavConstants.M(), segments.ToArray()), out isObjectExist);

    }
    public static IResource GetResource(Uri uri)
    {
        ResourcePath uriObject = ResourcePath.Parse(uri);
        bool isObjectExist = true;
        if (uriObject == null)
        {
            // When the URI cannot be parsed, the bucket found under the password value is used and
            // marked as not existing.
            return ResourceFromBucket(uri, GetServer().FindBucket(GetPassword()), false);
        }
        // Lookups use the lower-cased path, so path matching here is case-insensitive.
        string fullPath = uriObject.GetFullPath().ToLower();
        DavItem item = null;

        // A path containing DavConstants.M() is walked from the root bucket; any other path is
        // looked up directly as a bucket name, which may return null and then yields an
        // UnknownResource.
        if (fullPath.Contains(ResourceStrings.DavConstants.M()))
        {
            DavCollection root = GetServer().FindBucket(GetPassword());
            item = FromUri(root, fullPath.Trim('/'), out isObjectExist);
        }
        else
        {
            item = GetServer().FindBucket(fullPath);
        }
        return CreateResourceAt(uri, item, isObjectExist);
    }

    private static IResource ResourceFromBucket(Uri uri, DavItem item, bool exists)
    {
        IResource resource = null;
        if (item == null)
        {
            return new UnknownResource(item, uri);
        }
        switch (item.GetObjectType())
        {
            case ObjectType.Root:
                resource = new RootCollectionResource(item, uri);
                break;
            case ObjectType.File:
                // A file becomes a FileResource if it was found by path or if Exists() holds on it.
                // Otherwise it is reported as unknown.
                if (exists)
                {
                    resource = new FileResource(item, uri);
                }
                else if (item.Exists())
                {
                   resource= new FileResource(item,uri);
                }
                else
                {
                    resource = new UnknownResource(item, uri);
                }
                break;
            case ObjectType.Bucket:
            case ObjectType.Folder:
                // Buckets and folders both map to collection resources.
                resource = new CollectionResource2(item, uri);
                break;
             default :
                resource = new UnknownResource(item, uri);
                break;
        }
        return resource;
    }
   

    public static void WriteRange(long contentLength, ResourceBase resource, Stream contentStream)
    {
        if (resource.StorageItem is ContentResource)
        {
            (resource.StorageItem as ContentResource).Write(contentStream, contentLength);
        }
        
    }
    public static bool DeleteResource(ResourceBase resource, ref ICollection<DeleteStatus> statuses)
    {
        try
        {
            // Items that are not ContentResource are not deleted, and the method reports failure.
            if (resource.StorageItem is ContentResource)
            {
                ((DavItem)(resource.StorageItem as ContentResource)).Delete();//执行删除操作
            }
            // Returns true only for a ContentResource whose Delete did not throw; any exception
            // gives false.
            return resource.StorageItem is ContentResource;
        }
        catch (Exception)
        {
            return false;
        }
    }
    public static void ReleaseResource(ResourceBase resource)
    {
        
    }
   
}
