/*
 * Upload command for one chunk: the constructor hands a GDocsUpload to the base, and Parameters
 * casts the base parameters back to that type.
 */
using System.Reflection;
using TorbeRo.Client.Command;
using TorbeRo.Client.IO;

namespace TorbeRo.GDocsClient.Command
{
    [Obfuscation]
    public class CommandGDocsUploadChunk : UploadCommand
    {
        public CommandGDocsUploadChunk(StorageItem source, IStorageFolder destination, GDocsUpload paraemters)
            : base(source, destination, paraemters)
        {

        }
        public GDocsUpload Parameters
        {
            get { return (GDocsUpload)base.Parameters; }
        }
    }
}
