using System;
using System.IO;

namespace Jalrono.Net
{
    public class Path
    {
        #region Construction/Destruction/Info

        #endregion
        #region Methods
        /// <summary>
        /// Normalizes a path, by making it absolute, converting str. delimiters to backslash, 
        /// and removing a trailing delimiter (a drive root such as C:\ keeps its own).
        /// </summary>
        /// <param name="sPath">pathname</param>
        /// <returns>normalized pathname</returns>
        public static string Normalize(string sPath)
        {
            if (String.IsNullOrEmpty(sPath)) return "";

            sPath = sPath.Replace("/", "\\");
            if (sPath.LastIndexOf("\\") == sPath.Length - 1 && !sPath.EndsWith(":\\"))
                sPath = sPath.Substring(0, sPath.Length - 1);

            return (new DirectoryInfo(sPath).FullName);
        }
        #endregion

        public static string GetProperDirectoryCapitalization(DirectoryInfo xDir)
        {
            DirectoryInfo oParentDir = xDir.Parent;
            if (null == oParentDir)
                return xDir.Name.ToUpper();
            return System.IO.Path.Combine(GetProperDirectoryCapitalization(oParentDir), oParentDir.GetDirectories(xDir.Name)[0].Name);
        }

        public static string GetProperFilePathCapitalization(string sFile)
        {
            FileInfo xInfo = new FileInfo(sFile);
            DirectoryInfo xDir = xInfo.Directory;
            return System.IO.Path.Combine(GetProperDirectoryCapitalization(xDir), xDir.GetFiles(xInfo.Name)[0].Name);
        }

        /// <summary>
        /// The folder of the installed camera drivers: the installation's registry entry
        /// HKLM\SOFTWARE\Dorbemex\Shared "CameraPath", else the 'Dorbemex Shared' camera folder.
        /// </summary>
        public static string GetCameraInstallationPath()
        {
            using (Microsoft.Win32.RegistryKey xKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Dorbemex\\Shared"))
            {
                object oPath = (xKey != null) ? xKey.GetValue("CameraPath") : null;
                if (oPath != null)
                    return oPath.ToString();
            }
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Dorbemex Shared", "Camera");
        }
    }
}
