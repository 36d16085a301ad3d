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

            RegistryKey xBaseKey64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            RegistryKey xKey64 = xBaseKey64.OpenSubKey(@"SOFTWARE\Dorbemex\" + sUpgradeCode + @"\" + sShortVersion);

            try
            {
                if(xKey64 == null) 
                {
                    return null;
                }
                Dictionary<string, object> oRes = new Dictionary<string, object>();
                var sValues = xKey64.GetValueNames();
                foreach (string sKey in sValues ) 
                {
                    oRes.Add(sKey, xKey64.GetValue(sKey));
                }
                return oRes;
            }
            catch (Exception oEx)
            {
                throw new Exception("Error reading registry key", oEx);
            }
            finally
            {
                if (xKey64 != null)
                {
                    xKey64.Close();
                }

                if (xBaseKey64 != null)
                {
                    xBaseKey64.Close();
                }
            }
        }
    }
}
#pragma warning restore 1591
