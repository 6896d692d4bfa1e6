using System.IO;

namespace TorbeRo.Base.Options.Certificates
{
    /// <summary>
    /// Reads the SSL certificate exceptions file of the options folder: one host a line.
    /// </summary>
    public static class SslIgnoreListInOptions
    {
        public static SslIgnoreList Load(string path)
        {
            var list = new SslIgnoreList();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (line.Trim().Length > 0)
                    {
                        list.Add(line.Trim());
                    }
                }
            }
            return list;
        }
    }
}
