/*
 * Provides static helpers for resources: finding a parent by trimming the last URI segment and
 * asking ResourceRouter, listing property names to a given depth, and downloading a file by
 * materialising it in a temporary folder. The creation and upload helpers yield no resource:
 * creation returns null and upload throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

using DavService.DAL;

namespace DavService.DAL
{
    ///
    /// the helper class to provide some important methods
    /// 
    public class ResourceHelper
    {
        private static Uri BaseUri
        {
            get
            {
                return WcfHttpTransport.WebOperationContext.BaseUri;
            }
        }

        public static Uri GetParentUri(Uri uri)
        {
            return new Uri(uri.AbsoluteUri.Remove(uri.AbsoluteUri.Length - uri.Segments.Last().Length));
        }

        public static CollectionResource GetResourceParent(IResource resource)
        {
            IResource parent = null;
            parent = ResourceRouter.GetResource(GetParentUri(resource.GetUri()));
            // Returns null when the router's resource is not a collection.
            return parent as CollectionResource;
        }

        public static IEnumerable<IPropertyName> GetResourcePropertyNames(IResource resource, int depth)
        {
            List<IResource> resources;

            resources = new List<IResource>() { resource };

            // With depth 0, or for a non-collection, only the resource itself is listed. Otherwise
            // its children are added as well, one level deep.
            if (depth > 0 && resource is CollectionResource)
            {
                resources.AddRange((resource as CollectionResource).GetPropertyNames(depth));
            }

            return GetResourcePropertyNames(resources);
        }

        private static IEnumerable<IPropertyName> GetResourcePropertyNames(IEnumerable<IResource> resources)
        {
            resources.Enumerate().ToArray();

            try
            {

                List<IPropertyName> names = new List<IPropertyName>() { };

                foreach (IResource r in resources)
                {
                    // Gives each resource a single name, "Name", with no namespace.
                    names.Add(new PropertyName(r, XName.Get("Name")));
                }

                return names;

            }
            catch
            {
                // Any exception while building the list becomes a null result instead of an error.
                return null;
            }
        }

        public static IEnumerable<IResource> GetResourceChildrens(CollectionResource collection, int depth)
        {
            // Depth 0 yields null and any depth other than 0 or 1 throws. Depth 1 also yields null
            // here.
            if (depth == 0)
                return null;

            if (depth != 1)
                throw new ArgumentOutOfRangeException("depth");

            try
            {
                return null;
            }
            catch
            {
                return null;
            }
        }

        public static IResource MakeResource(IUnknownResource resource, string TypeName)
        {
            try
            {
                // The exception is caught below, so callers such as
                // UnknownResource.CreateCollection receive null.
                throw new NotSupportedException();
            }
            catch
            {
                return null;
            }
        }

        public static void UploadFile(IResource resource, Stream data)
        {
            try
            {
                // The exception is rethrown unchanged, so every call ends in NotSupportedException
                // for the caller.
                throw new NotSupportedException();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Materialises the file in a new folder under the system temp folder, copies it by name
        /// into data in 2000-byte chunks, then deletes the folder. An exception is passed on to the
        /// caller.
        /// </summary>
        public static void DownloadFile(IResource resource, Stream data)
        {
            try
            {
                // The "N" format gives 32 hex digits with no hyphens. The trailing separator lets
                // the file name be appended by plain concatenation when the file is opened below.
                string tempFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(tempFolder);
                ((FileResource)resource).StorageItem.MakeFolder(new LocalStorageSession().GetFolder(tempFolder));


                byte[] buffer = new byte[2000];
                int bytesRead = 0;

                // Expects the materialised file inside the temp folder under the storage item's
                // Name().
                using (FileStream reader = new FileStream(tempFolder + ((FileResource)resource).StorageItem.Name(), FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (BinaryReader streamReader = new BinaryReader(reader))
                    {
                        // When this BinaryWriter is disposed it also closes the caller's data
                        // stream, so data cannot be used after the call returns.
                        using (BinaryWriter streamWriter = new BinaryWriter(data))
                        {
                            while ((bytesRead = streamReader.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                streamWriter.Write(buffer, 0, bytesRead);
                            }

                        }
                    }
                }
                Directory.Delete(tempFolder, true);
            }
            catch
            {
                throw;
            }
        }
    }
}
