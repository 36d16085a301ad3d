/*
 * Reads every value under a per-product key in the 32-bit view of HKEY_LOCAL_MACHINE\SOFTWARE,
 * with the path built from an upgrade code and a short version, and returns them as a
 * name-to-value dictionary, or null when the key does not exist.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace Jalrono.Net
{
	public class Reg : object
	{
		public static Dictionary<string, object> GetValues(string sUpgradeCode, string sShortVersion)
		{
			RegistryKey xKey;
			RegistryKey xBaseKey;
			Dictionary<string, object> dicValues;

			dicValues = new Dictionary<string, object>();
			xBaseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
			xKey = xBaseKey.OpenSubKey("SOFTWARE\\Dorbemex\\" + sUpgradeCode + "\\" + sShortVersion);
			try
			{
				if (xKey == null)
				{
					return null;
				}
				foreach (string sValueName in xKey.GetValueNames())
				{
					dicValues.Add(sValueName, xKey.GetValue(sValueName));
				}
			}
			catch (Exception exception)
			{
				// Only failures while reading values are wrapped; errors from opening the keys
				// happen before the try and propagate unchanged.
				throw new Exception("Error reading registry key", exception);
			}
			finally
			{
				if (xKey != null)
				{
					xKey.Close();
				}
				if (xBaseKey != null)
				{
					xBaseKey.Close();
				}
			}
			return dicValues;
		}
	}
}
