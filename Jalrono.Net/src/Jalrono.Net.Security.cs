/*
 * Accepts an assembly only when its public key token has the same length as the fixed token and
 * matches it byte for byte; the loop compares every byte without stopping early.
 */
using System.Reflection;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
	public class Security : object
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool VerifyAssembly(Assembly asmFile)
		{
			byte[] abExpectedToken = new byte[] { 56, 222, 236, 220, 9, 173, 133, 120 };
			byte[] abToken = asmFile.GetName().GetPublicKeyToken();
			bool bValid = false;
			int iLength = abExpectedToken.Length;
			if (iLength == abToken.Length)
			{
				bValid = true;
				for (int iIdx = 0; iIdx < iLength; iIdx++)
				{
					bValid = (abExpectedToken[iIdx] == abToken[iIdx] ? bValid : false);
				}
			}
			return bValid;
		}
	}
}
