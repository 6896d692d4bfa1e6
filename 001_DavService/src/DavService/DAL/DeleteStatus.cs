/*
 * Holds an immutable result for one resource in a delete operation: the resource, a numeric status
 * and an optional XML error element.
 */
using System.Xml.Linq;

namespace DavService.DAL
{
    public class DeleteStatus
    {
        /// <summary>
        /// Status holds an HTTP-style code, such as the 423 that RootCollectionResource records.
        /// </summary>
        public DeleteStatus(IResource resource, int status, XElement error)
        {
            Resource = resource;
            Status = status;
            Error = error;
        }

        public IResource Resource { get; private set; }
        public int Status { get; private set; }
        public XElement Error { get; private set; }
    }
}
