/*
 * Reads a path from a registry value under HKEY_LOCAL_MACHINE and opens, through
 * BrowserLauncher.Open, the first of seven candidate files found in that path's directory. Any
 * failure is logged as a warning and replaced by opening a fallback string built from the product
 * ID.
 */
using TextData;
using TorbeRo.Explorer.Console.Options;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

public class InstallLocator
{
	public static void LocateInstallation()
	{
		string a = StringTable.Yd();
		// List order sets the priority: the loop opens the first candidate that exists and then
		// stops.
		List<string> list = new List<string>(7)
		{
			StringTable.YE(),
			StringTable.Ye(),
			StringTable.YF(),
			StringTable.Yf(),
			StringTable.YG(),
			StringTable.Yg(),
			StringTable.YH()
		};
		try
		{
			Microsoft.Win32.RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(StringTable.Yh() + a);
			if (registryKey == null)
			{
				throw new Exception(StringTable.YI());
			}
			object value = registryKey.GetValue(StringTable.Yi());
			string path = value as string;
			if (string.IsNullOrEmpty(path))
			{
				throw new Exception(StringTable.YJ());
			}
			// The value passes through one string replacement before it is used as a file path.
			// That file must exist, because its directory anchors the candidate lookup.
			FileInfo fileInfo = new FileInfo(path.Replace(StringTable.KC(), StringTable.CachedString45()));
			if (!fileInfo.Exists)
			{
				throw new Exception(StringTable.Yj());
			}
			bool flag = false;
			foreach (string item in list)
			{
				string text = Path.Combine(fileInfo.DirectoryName, item);
				FileInfo fileInfo2 = new FileInfo(text);
				if (fileInfo2.Exists)
				{
					flag = true;
					BrowserLauncher.Open(text);
					break;
				}
			}
			if (!flag)
			{
				throw new Exception(StringTable.YK());
			}
		}
		catch (Exception ex)
		{
			// Every failure lands here: the explicit throws for a missing key, an empty value, a
			// missing file or no candidate, and any exception from the registry, file or open
			// calls.
			ErrorLogger.Warn(StringTable.Yk(), ex);
			// The page format depends on LicenseChecker<ActivationProduct>.IsRegistered(), and both formats are filled with the
			// product ID.
			string text2 = LicenseChecker<ActivationProduct>.IsRegistered() ? string.Format(StringTable.Yl(), OptionsFactory.ProductID) : string.Format(StringTable.YL(), OptionsFactory.ProductID);
			BrowserLauncher.Open(text2);
		}
	}
}
