/*
 * Reports installation by reading a value under a local-machine registry key, and opens a fixed
 * page in the browser. A missing key or an empty value gives false, while a registry exception is
 * logged and gives true.
 */
using System;
using Microsoft.Win32;
using TextData;

public class InstallChecker
{
    public static bool IsInstalled
    {
        get
        {
			try {
				using (RegistryKey regkey = Registry.LocalMachine.OpenSubKey(StringTable.CachedString2555())) {
					if (regkey == null) {
						return false;
					}
					var value = regkey.GetValue(StringTable.CachedString2513()) as string;

					if (string.IsNullOrEmpty(value))
						return false;
				}
			} catch (Exception ex) {
				ErrorLogger.WriteError(ex.Message, ex);
			}
            
            return true;
        }
    }

    public static void OpenProductPage() {
        BrowserLauncher.Open(StringTable.CachedString2556());
    }
}
