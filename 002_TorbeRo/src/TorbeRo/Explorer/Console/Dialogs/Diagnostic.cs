using System;
using System.Reflection;
using System.Text;

namespace TorbeRo.Explorer.Console.Dialogs
{
    /// <summary>
    /// Diagnostic information attached to error reports: product, version, system and runtime.
    /// </summary>
    public static class Diagnostic
    {
        public static string GetDiagnosticInformation()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Product: " + AccountFilterSettings.ProductName);
            sb.AppendLine("Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            sb.AppendLine("OS: " + Environment.OSVersion);
            sb.AppendLine("Runtime: " + Environment.Version + (Type.GetType("Mono.Runtime") != null ? " (Mono)" : string.Empty));
            sb.AppendLine("64-bit process: " + Environment.Is64BitProcess);
            sb.AppendLine("Culture: " + System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            return sb.ToString();
        }
    }
}
