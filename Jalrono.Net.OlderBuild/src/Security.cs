/*
 * Checks an assembly's public key token against the fixed 8-byte token held in bToken.
 */
#pragma warning disable 1591
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security.Cryptography;


namespace Jalrono.Net
{
    public class Security
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool VerifyAssembly(Assembly asmFile)
        {

            byte[] bToken = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            byte[] bKey = asmFile.GetName().GetPublicKeyToken();

            bool bRet = false;

            int iSize = bToken.Length;
            // A missing token, or one of a different length, yields false without any comparison;
            // the loop does not stop early, so a single differing byte makes the result false.
            if (bKey != null && iSize == bKey.Length)
            {
                bRet = true;
                for (int i = 0; i < iSize; ++i)
                {
                    if (bToken[i] != bKey[i])
                    {
                        bRet = false;
                    }
                }
            }

            return bRet;
        }
    }
}
#pragma warning restore 1591
