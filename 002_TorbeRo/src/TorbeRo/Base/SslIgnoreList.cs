using System.Collections.Generic;

namespace TorbeRo.Base
{
    /// <summary>
    /// Hosts whose SSL certificate errors the user chose to ignore.
    /// </summary>
    public class SslIgnoreList : List<string>
    {
    }
}
