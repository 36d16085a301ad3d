/*
 * Wraps a vertex buffer described by native code without taking ownership, and allocates or frees
 * index lists the moniker owns. bIndexListOwner records ownership, so freeing touches only lists
 * this class allocated itself.
 */
using System;
using Jalrono;

namespace Jalrono.Net
{
	public partial class StdVboMoniker
	{
		/// <summary>Describes the buffers of a native vertex buffer object (not owned).</summary>
		unsafe public StdVboMoniker(SStdVbo* xStdVbo)
		{
			// Only the pointers are copied, not the buffers; both owner flags are false, so
			// disposing never frees this memory.
			this.iCount = xStdVbo->iCount;
			this.pxData = xStdVbo->pxData;
			this.uIndexListCount = xStdVbo->uIndexListCount;
			this.puIndexListLengths = xStdVbo->puIndexListLengths;
			this.ppuIndexLists = xStdVbo->ppuIndexLists;
			this.bDataOwner = false;
			this.bIndexListOwner = false;
			this.eMode = xStdVbo->eMode;
			// Native flags are bytes; any nonzero value counts as true.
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

		/// <summary>Allocates one owned index list per given length.</summary>
		unsafe public void NewIndexListArrays(uint[] auIndexListLengths)
		{
			// Owned lists from an earlier call are freed first; borrowed pointers are only
			// overwritten.
			this.DeleteIndexListArrays();
			this.uIndexListCount = (uint)auIndexListLengths.Length;
			this.ppuIndexLists = (uint**)NativeHeap.New((ulong)(sizeof(uint*) * this.uIndexListCount));
			this.puIndexListLengths = (uint*)NativeHeap.New((ulong)(sizeof(uint) * this.uIndexListCount));

			for (uint i = 0; i < this.uIndexListCount; ++i)
			{
				// Each list gets length*4 bytes whose contents are not set here, e.g. lengths {3,
				// 5} give 12 and 20 bytes.
				uint* puIndexList = (uint*)NativeHeap.New((ulong)(sizeof(uint) * auIndexListLengths[i]));
				*(this.ppuIndexLists + i) = puIndexList;
				*(this.puIndexListLengths + i) = auIndexListLengths[i];
			}

			this.bIndexListOwner = true;
		}

		/// <summary>Frees the index lists if this moniker owns them.</summary>
		unsafe public void DeleteIndexListArrays()
		{
			// Pointers and count are reset afterwards, so a second call does nothing.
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
	}
}
