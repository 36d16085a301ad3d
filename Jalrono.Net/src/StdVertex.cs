using System;
using System.Runtime.InteropServices;

namespace Jalrono
{
    /// <summary>
    /// OpenGL primitive a vertex buffer is drawn with (values of the GL_* draw modes).
    /// </summary>
    public struct EGlDrawMode
    {
        public enum ID
        {
            POINTS = 0x0000,
            LINES = 0x0001,
            LINE_LOOP = 0x0002,
            LINE_STRIP = 0x0003,
            TRIANGLES = 0x0004,
            TRIANGLE_STRIP = 0x0005,
            TRIANGLE_FAN = 0x0006,
            QUADS = 0x0007,
            QUAD_STRIP = 0x0008,
            POLYGON = 0x0009
        }
    }

    /// <summary>
    /// One vertex of a standard vertex buffer: position, texture, normal, colour (floats 0..12),
    /// fog depth, edge flag and part id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct SStdVertex
    {
        public fixed float afVex[3];
        public fixed float afTex[3];
        public fixed float afNorm[3];
        public fixed float afCol[4];
        public float fFogZ;
        public float fEdge;
        public uint uPartId;
    }

    /// <summary>
    /// A standard vertex buffer object as the native renderer describes it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct SStdVbo
    {
        public EGlDrawMode.ID eMode;
        public int iCount;
        public SStdVertex* pxData;
        public uint** ppuIndexLists;
        public uint* puIndexListLengths;
        public uint uIndexListCount;
        public byte bUseVertex;
        public byte bUseTexture;
        public byte bUseNormal;
        public byte bUseColor;
        public byte bUseFogZ;
        public byte bUseEdge;
        public byte bUsePartId;
        public uint uVertexBufferID;
        public uint uIndexBufferID;
    }

    /// <summary>
    /// Allocation on the process heap, for buffers handed to native code.
    /// </summary>
    public static unsafe class NativeHeap
    {
        public static void* New(ulong uByteCount)
        {
            return Marshal.AllocHGlobal((IntPtr)(long)uByteCount).ToPointer();
        }

        public static void Delete(void* pvData)
        {
            if (pvData != null)
                Marshal.FreeHGlobal((IntPtr)pvData);
        }
    }
}
