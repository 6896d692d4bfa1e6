/*
 * Copy command that reruns the base copy until a run ends without NeedRestartException. Before
 * each rerun it clears IsRetried, sets IsDownload, and clears Location, where
 * GDocsMultipartUpload2 stores its session location. Any other exception leaves the loop. A retry
 * for a GDocsFile destination reuses this same command with IsDownload set.
 */
using System;

using TorbeRo.Client.Command;

using TorbeRo.Client.IO;

using TorbeRo.Base;
using System.Reflection;
using TorbeRo.Base.Exceptions;
using TorbeRo.GDocsClient.IO;

namespace TorbeRo.GDocsClient.Command
{
    [Obfuscation]
    public class CommandGDocsCopy : CopyCommandBase
    {
        public CommandGDocsCopy(StorageItem source, IStorageFolder destination, CommandParametersBase commandParameters)
            : base(source, destination, commandParameters) { }


        protected override void RunInternal()
        {
            while (true)
            {
                try
                {
                    if (!CommandParameters.IsRetried)
                    {
                        base.RunInternal();
                    }
                    else
                    {
                        base.RunInternal();
                    }
                }
                catch (NeedRestartException)
                {
                    CommandParameters.IsRetried = false;
                    CommandParameters.IsDownload = true;
                    Location = null;

                    continue;
                }
                break;
            }
        }

        public override ExecutableCommand GetRetryFailedCommand()
        {
            if (this.destination is GDocsFile)
                this.CommandParameters.IsDownload = true;
            return this;
        }

        /// <summary>
        /// Written by GDocsMultipartUpload2 when it opens a new upload session.
        /// </summary>
        public String Location
        {
            get;
            set;
        }
    }
}
