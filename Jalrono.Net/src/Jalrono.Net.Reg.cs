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
			string[] asValueNames;
			int iIdx;
			string sValueName;

			dicValues = new Dictionary<string, object>();
			xBaseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32);
			xKey = xBaseKey.OpenSubKey("SOFTWARE\\Dorbemex\\" + sUpgradeCode + "\\" + sShortVersion);
			try
			{
				try
				{
					if (xKey == null)
					{
						return null;
					}
					asValueNames = xKey.GetValueNames();
					iIdx = 0;
					while (iIdx < asValueNames.Length)
					{
						sValueName = asValueNames[iIdx];
						dicValues.Add(sValueName, xKey.GetValue(sValueName));
						iIdx = iIdx + 1;
					}
				}
				catch (Exception exception)
				{
					throw new Exception("Error reading registry key", exception);
				}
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
