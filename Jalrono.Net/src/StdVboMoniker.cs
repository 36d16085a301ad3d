/*
 * Managed handle over a vertex buffer in native memory: draw mode, vertex data, index lists, usage
 * flags and buffer ids. Native memory is freed on Dispose or finalization, and only where the
 * owner flags are set.
 */
using System;
using Jalrono;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Jalrono.Net
{
	public partial class StdVboMoniker : object, IDisposable
	{
		public EGlDrawMode.ID eMode;

		public int iCount;

		unsafe public SStdVertex* pxData;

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

		public uint uVertexBufferID;

		public uint uIndexBufferID;

		/// <summary>
		/// Set when this object must free pxData; bIndexListOwner does the same for the index
		/// lists.
		/// </summary>
		protected bool bDataOwner;

		protected bool bIndexListOwner;

		unsafe public StdVboMoniker()
		{
			this.pxData = null;
			this.bDataOwner = false;
			this.bIndexListOwner = false;
			this.eMode = EGlDrawMode.ID.POINTS;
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

		~StdVboMoniker()
		{
			this.Dispose(false);
		}

		unsafe private void ReleaseData()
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
			this.DeleteIndexListArrays();
		}

		/// <summary>
		/// Frees only the vertex data and leaves the index lists in place.
		/// </summary>
		unsafe public void DeleteObjectElementArray()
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
		}

		/// <summary>
		/// bDisposing is not used: the finalizer and Dispose release the same native memory.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			this.ReleaseData();
		}

		public void Dispose()
		{
			// Repeating Dispose is harmless, since freed pointers are nulled and owner flags
			// cleared.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
