using TorbeRo.Client.Command;

namespace TorbeRo.GDocsClient.Command
{
    /// <summary>
    /// What a copy to Google Docs is created with.
    /// </summary>
    public class GDocsCommandParameters : CommandParametersBase
    {
        /// <summary>
        /// True when the copy may go on with the upload session it kept from an earlier run
        /// (CommandGDocsCopy.Location) rather than open a new one.
        /// </summary>
        public bool SkipFileExistence { get; set; }
    }
}
