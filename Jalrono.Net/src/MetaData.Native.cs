/*
 * Manages meta data held as native key and value string arrays. Each MetaData creates one
 * MetaDataHandle, which allocates a zeroed CRxMetaData block on the native heap and, when
 * disposed, frees its strings and then the block. Rx_Net_PInvokes copies, clears and counts these
 * arrays, storing each string as a zero-terminated byte copy made with Encoding.Default.
 */
using System;
using System.Text;
using Jalrono.Interop.Runtime30;

namespace Jalrono.Net
{
    public partial class MetaData
    {
        /// <summary>
        /// Creates an empty meta data object.
        /// </summary>
        public MetaData()
        {
            this.m_xMetaData = new MetaDataHandle();
        }

        ~MetaData()
        {
            this.Dispose(false);
        }
    } // class MetaData

    /// <summary>
    /// Owns the native meta data block of a MetaData object.
    /// </summary>
    public unsafe partial class MetaDataHandle
    {
        public MetaDataHandle()
        {
            // Zeroing leaves both arrays null with a count of zero, which Clear and Append treat
            // as empty.
            m_pNativeObject = (CRxMetaData*)NativeHeap.New((ulong)sizeof(CRxMetaData));
            *m_pNativeObject = default(CRxMetaData);
        }

        ~MetaDataHandle()
        {
            this.Dispose(false);
        }

        public CRxMetaData* Ref()
        {
            return m_pNativeObject;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag turns a second Dispose call into a no-op instead of freeing twice.
            if (IsDisposed)
                return;
            IsDisposed = true;
            Rx_Net_PInvokes.MetaData_Clear(m_pNativeObject);
            NativeHeap.Delete(m_pNativeObject);
            m_pNativeObject = null;
        }
    } // class MetaDataHandle

    /// <summary>
    /// Functions on the native meta data block (key/value string pairs in native memory).
    /// </summary>
    internal static unsafe class Rx_Net_PInvokes
    {
        public static void MetaData_op_Assign(CRxMetaData* pxTarget, CRxMetaData* pxSource)
        {
            // Without this guard, Clear would free the source's strings before they were copied.
            if (pxTarget == pxSource)
                return;
            MetaData_Clear(pxTarget);
            CopyArray(&pxTarget->axKeys, &pxSource->axKeys);
            CopyArray(&pxTarget->axValues, &pxSource->axValues);
        }

        public static void MetaData_Clear(CRxMetaData* pxData)
        {
            FreeArray(&pxData->axKeys);
            FreeArray(&pxData->axValues);
        }

        public static uint MetaData_GetElementCount(CRxMetaData* pxData)
        {
            // The count is taken from the key array.
            return pxData->axKeys.uCount;
        }

        public static void SetString(CRxString* pxString, string sText)
        {
            // null becomes an empty string; the buffer gets one extra byte for the terminating
            // zero, so "abc" allocates 4 bytes and stores length 3.
            byte[] aucText = Encoding.Default.GetBytes(sText ?? "");
            pxString->pcData = (sbyte*)NativeHeap.New((ulong)aucText.Length + 1);
            for (int i = 0; i < aucText.Length; ++i)
                pxString->pcData[i] = (sbyte)aucText[i];
            pxString->pcData[aucText.Length] = 0;
            pxString->uLength = (ulong)aucText.Length;
        }

        public static void FreeString(CRxString* pxString)
        {
            NativeHeap.Delete(pxString->pcData);
            pxString->pcData = null;
            pxString->uLength = 0;
        }

        private static void Append(CRxArrayString* pxArray, string sText)
        {
            // Each append allocates a block one entry larger and moves the existing CRxString
            // entries into it. Only the entry structs move; their text buffers are reused, so the
            // old block is freed without freeing any string. Appending n strings copies about
            // n*n/2 entries.
            CRxString* pxNew = (CRxString*)NativeHeap.New((ulong)sizeof(CRxString) * (pxArray->uCount + 1));
            for (uint i = 0; i < pxArray->uCount; ++i)
                pxNew[i] = pxArray->pxData[i];
            SetString(pxNew + pxArray->uCount, sText);
            NativeHeap.Delete(pxArray->pxData);
            pxArray->pxData = pxNew;
            pxArray->uCount++;
        }

        private static void CopyArray(CRxArrayString* pxTarget, CRxArrayString* pxSource)
        {
            for (uint i = 0; i < pxSource->uCount; ++i)
                Append(pxTarget, new string(pxSource->pxData[i].pcData));
        }

        private static void FreeArray(CRxArrayString* pxArray)
        {
            // Frees every string before the array, then resets pointer and count so the array can
            // be filled again.
            for (uint i = 0; i < pxArray->uCount; ++i)
                FreeString(pxArray->pxData + i);
            NativeHeap.Delete(pxArray->pxData);
            pxArray->pxData = null;
            pxArray->uCount = 0;
        }
    }
}
