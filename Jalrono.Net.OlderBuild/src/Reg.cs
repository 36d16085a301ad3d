/*
 * Reads every value stored under an HKLM subkey built from the upgrade code and short version,
 * using the 32-bit registry view. It returns them as a name-to-value dictionary, or null when the
 * subkey does not exist.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using Microsoft.Win32;


namespace Jalrono.Net
{
    public class Reg
    {

        public static Dictionary<string, object> GetValues(string sUpgradeCode, string sShortVersion)
        {

            RegistryKey xBaseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            RegistryKey xKey = xBaseKey.OpenSubKey(@"SOFTWARE\Dorbemex\" + sUpgradeCode + @"\" + sShortVersion);

            try
            {
                // The finally block still runs on this early return and closes the base key.
                if(xKey == null) 
                {
                    return null;
                }
                Dictionary<string, object> dicValues = new Dictionary<string, object>();
                var asValueNames = xKey.GetValueNames();
                foreach (string sValueName in asValueNames ) 
                {
                    dicValues.Add(sValueName, xKey.GetValue(sValueName));
                }
                return dicValues;
            }
            catch (Exception oEx)
            {
                // Any failure while reading values is rethrown wrapped in a new exception, with
                // the original kept as the inner exception.
                throw new Exception("Error reading registry key", oEx);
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
        }
    }
}
#pragma warning restore 1591
