/*
 * Builds commands for the GDocs client. Copy requests get a CommandGDocsCopy, which reruns the
 * copy on NeedRestartException, and every other command type comes from the base factory. For a
 * GDocsFile whose name has no usable extension, AddExtensionIfNecessary returns the name with its
 * download format appended; other items get null.
 */
using System.IO;

using TorbeRo.Client.Command;

using TorbeRo.Client.IO;

using TorbeRo.Base;
using System.Reflection;
using TorbeRo.Base.Exceptions;
using TorbeRo.GDocsClient.IO;

namespace TorbeRo.GDocsClient.Command
{
    [Obfuscation]
    public class GDocsCommandFactory : CommandFactoryBase
    {
        public GDocsCommandFactory() : base() {}

        protected override string AddExtensionIfNecessary(IStorageItem source)
        {
            if (!(source is GDocsFile))
                return null;

            GDocsFile gDocsFile = (GDocsFile)source;

            string name = gDocsFile.Name;
            int dot = name.LastIndexOf('.');
            // The extension includes the dot, so a length above 1 means a real extension is
            // already there.
            if (0 <= dot && 1 < name.Length - dot)
                return null;

            // For example, "report" becomes "report." plus the download format. "report." also
            // gets one, since dot is 6 and the length is 7, so the result starts "report..".
            return name + "." + gDocsFile.DownloadFormat;
        }

        protected override CommandStrategy GetStrategy()
        {
            return new CommandStrategy();
        }

        public override ExecutableCommand CreateCommandStub(StorageItem source, IStorageFolder destination, CommandParametersBase commandParameters, CommandType commandType, object parameters)
        {
            ExecutableCommand command;
            switch (commandType)
            {
                case CommandType.Copy:
                {
                    command = new CommandGDocsCopy(source, destination, commandParameters);
                }
                break;

                default:
                {
                        command = base.CreateCommandStub(source, destination, commandParameters, commandType, parameters);                    
                }
                break;
            }

            // The parameters object is set on every command after creation, including commands
            // made by the base factory.
            command.Parameters = parameters;

            return command;
        }
    }
}
