/*
 * Holds the description of a vertex buffer: draw mode, a vertex pointer, a table of index lists,
 * per-attribute flags and two buffer IDs. The fields are either copied one by one from a native
 * SStdVbo or set to empty defaults. Pointers taken from an SStdVbo are borrowed, because both
 * owner flags start false. Dispose routes through _Dispose, which frees the vertex data only when
 * bDataOwner is true and then calls DeleteIndexListArrays. Each release clears its pointer and
 * flag, so a second release does nothing.
 */
#pragma warning disable 1591
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Jalrono.Net 
{

    public class StdVboMoniker : IDisposable
    {
        /// <summary>Draw mode of the frame.</summary>
        public Jalrono.EGlDrawMode.ID eMode;

        /// <summary>Number of vertices in the buffer.</summary>
        public int iCount;

        /// <summary>
        /// Vertex array, with iCount entries according to its summary. This object frees it only
        /// while bDataOwner is true.
        /// </summary>
        unsafe public SStdVertex* pxData;

        /// <summary>
        /// Table of uIndexListCount pointers, one per index list. The list in slot i holds
        /// puIndexListLengths[i] entries.
        /// </summary>
        unsafe public uint** ppuIndexLists;
        unsafe public uint* puIndexListLengths;
        public uint uIndexListCount;

        public bool bUseVertex;

        public bool bUseTexture;

        public bool bUseNormal;

        public bool bUseColor;

        public bool bUseFogZ;

        public bool bUseEdge;

        public bool bUsePartId;

        /// <summary>
        /// Buffer IDs are only copied or zeroed here; nothing in this class creates or deletes
        /// them.
        /// </summary>
        public uint uVertexBufferID;
        public uint uIndexBufferID;

        /** Mark if this interface should delete the data. */
        protected bool bDataOwner;
        /** Mark if this interface should delete the index data. */
        protected bool bIndexListOwner;

        /// <summary>
        /// The pointers are shared with xStdVbo, not duplicated. The native side keeps ownership
        /// and has to keep them alive while this object uses them.
        /// </summary>
        unsafe public StdVboMoniker(SStdVbo* xStdVbo)
        {
            this.iCount = xStdVbo->iCount;
            this.pxData = xStdVbo->pxData;
            this.uIndexListCount = xStdVbo->uIndexListCount;
            this.puIndexListLengths = xStdVbo->puIndexListLengths;
            this.ppuIndexLists = xStdVbo->ppuIndexLists;
            this.bDataOwner = false;
            this.bIndexListOwner = false;
            this.eMode = xStdVbo->eMode;
            // A native flag becomes true for any non-zero value, so a stored 2 also reads as true.
            this.bUseVertex = xStdVbo->bUseVertex != 0;
            this.bUseTexture = xStdVbo->bUseTexture != 0;
            this.bUseNormal = xStdVbo->bUseNormal != 0;
            this.bUseColor = xStdVbo->bUseColor != 0;
            this.bUseFogZ = xStdVbo->bUseFogZ != 0;
            this.bUseEdge = xStdVbo->bUseEdge != 0;
            this.bUsePartId = xStdVbo->bUsePartId != 0;
            this.uVertexBufferID = xStdVbo->uVertexBufferID;
            this.uIndexBufferID = xStdVbo->uIndexBufferID;
        }

        /// <summary>
        /// Empty buffer: null pointers, zero counts, all flags off and TRIANGLES as the draw mode.
        /// </summary>
        unsafe public StdVboMoniker()
        {
            this.pxData = null;
            this.bDataOwner = false;
            this.bIndexListOwner = false;
            this.eMode = Jalrono.EGlDrawMode.ID.TRIANGLES;
            this.iCount = 0;
            this.ppuIndexLists = null;
            this.puIndexListLengths = null;
            this.uIndexListCount = 0;
            this.bUseVertex = false;
            this.bUseTexture = false;
            this.bUseNormal = false;
            this.bUseColor = false;
            this.bUseFogZ = false;
            this.bUseEdge = false;
            this.bUsePartId = false;
            this.uVertexBufferID = 0;
            this.uIndexBufferID = 0;
        }

        private void _Dispose()
        {
            _Dispose(true);
        }
        /// <summary>
        /// bDisposing is not read, so the same frees run whatever value the caller passes.
        /// </summary>
        unsafe private void _Dispose(bool bDisposing)
        {
            
            if (this.bDataOwner)
            {
                if (this.pxData != null)
                {
                    NativeHeap.Delete(this.pxData);
                    this.pxData = null;
                    this.bDataOwner = false;
                }
            }

            // Index lists are released independently of the vertex data, so owned lists are freed
            // even when pxData is borrowed.
            this.DeleteIndexListArrays();
        }

        /// <summary>
        /// This is the same release as the first step of _Dispose. Afterwards pxData is null, so a
        /// later dispose skips the vertex data.
        /// </summary>
        unsafe public void DeleteObjectElementArray()
        {
            if (this.bDataOwner && this.pxData != null)
            {
                NativeHeap.Delete(this.pxData);
                this.pxData = null;
                this.bDataOwner = false;
            }
        }

        /// <summary>
        /// Replaces any owned lists with new ones. For lengths {3, 6} it allocates two pointer
        /// slots, two length slots, then lists of 3 and 6 uints. Borrowed lists are not freed, only
        /// overwritten.
        /// </summary>
        unsafe public void NewIndexListArrays(uint[] auIndexListLengths)
        {

            this.DeleteIndexListArrays();
            this.uIndexListCount = (uint)auIndexListLengths.Length;
            this.ppuIndexLists = (uint**)NativeHeap.New((uint)(sizeof(uint*) * this.uIndexListCount));
            this.puIndexListLengths = (uint*)NativeHeap.New((uint)(sizeof(uint) * this.uIndexListCount));

            for (uint i = 0; i < this.uIndexListCount; ++i)
            {
                uint* puIndexList = (uint*)NativeHeap.New((uint)(sizeof(uint) * auIndexListLengths[i]));
                *(this.ppuIndexLists + i) = puIndexList;
                *(this.puIndexListLengths + i) = auIndexListLengths[i];
            }

            // Set only after every allocation has succeeded, so DeleteIndexListArrays will free
            // these lists later.
            this.bIndexListOwner = true;
        }

        /// <summary>
        /// Frees each list before the pointer table, because the lists are reached through that
        /// table. Does nothing unless this object allocated them.
        /// </summary>
        unsafe public void DeleteIndexListArrays()
        {
            if (this.bIndexListOwner && this.ppuIndexLists != null)
            {
                for (uint i = 0; i < this.uIndexListCount; ++i)
                {
                    NativeHeap.Delete(*(ppuIndexLists + i));
                }
                NativeHeap.Delete(ppuIndexLists);
                NativeHeap.Delete(puIndexListLengths);
                this.ppuIndexLists = null;
                this.puIndexListLengths = null;
                this.uIndexListCount = 0;
                this.bIndexListOwner = false;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            _Dispose(bDisposing);
        }

        public void Dispose()
        {
            // GC.SuppressFinalize runs after the native memory is released and tells the runtime
            // to skip finalization for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore 1591
