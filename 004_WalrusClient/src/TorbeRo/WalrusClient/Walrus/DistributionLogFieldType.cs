/*
 * Names the log columns that DistributionLogRecord.Parse reads, in whatever order the caller lists
 * them.
 */
namespace TorbeRo.WalrusClient.Walrus {
  using System.Reflection;

  [Obfuscation()]
  public enum DistributionLogFieldType {
    /// <summary>
    /// Unknown makes Parse read and discard one whitespace-separated value.
    /// </summary>
    Date, Time, XEdgeLocation, ScBytes, CIP, CsMethod, CsHost, CsUriStem
    , ScSattus, CsReferer, CsUserAgent, Unknown
  }
 
}
