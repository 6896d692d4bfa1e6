using System;

namespace TorbeRo.Client.Security
{
    /// <summary>
    /// An object of a bucket listing: its key and when it was last modified.
    /// </summary>
    public class BucketAclEntry
    {
        public string Name { get; set; }

        public DateTime ModificationDate { get; set; }
    }
}
