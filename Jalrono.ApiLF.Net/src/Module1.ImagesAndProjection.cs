/*
 * Keeps cached images consistent and converts between projection spaces. cmn invalidates the
 * cached image IDs that depend on a changed parameter, choosing them by the parameter's level or
 * range. The Tree helpers walk and free a node-based tree whose stored values begin with an image
 * ID, reaching nodes through left, right, parent, color and nil fields. CProjectionManager keeps a
 * projection type and a space, and its depth and format calls act only for the ACQUISITION type.
 * The remaining functions dispatch space conversions, map virtual depth to millimetres and back
 * using a coefficient per lens index, and map sensor millimetres to pixels.
 */
using System.Runtime.InteropServices;
using std;
using Jalrono;
using Jalrono.ApiLF;
using Jalrono.Projection;
using Jalrono.Core.Projection;

partial class Module1
{
	/// <summary>
	/// Each level constant invalidates a fixed set of image IDs. A parameter that matches no case
	/// and lies in none of the default ranges invalidates nothing.
	/// </summary>
	unsafe internal static void cmn(CImageManager *_This, EPar.ID ePar)
	{
		switch (ePar)
		{
			// Camera-level changes drop all three full-band variants.
			case (EPar.ID.LEVEL_CAMERA):
			{
				InvalidateImage(_This, EImgID.ID.FULL_BAND);
				InvalidateImage(_This, EImgID.ID.FULL_BAND_EXCLVIGNETTING);
				InvalidateImage(_This, EImgID.ID.FULL_BAND_WBALANCING);
			}
			break;

			// Refocus-level changes drop the normalized sub-aperture, all-in-focus and refocus
			// base images, but not the full band.
			case (EPar.ID.LEVEL_REFOCUS):
			{
				InvalidateImage(_This, EImgID.ID.NORMALIZED_SUBAPERTURE);
				InvalidateImage(_This, EImgID.ID.NORMALIZED_SUBAPERTURE_EXCLVIGNETTING);
				InvalidateImage(_This, EImgID.ID.NORMALIZED_SUBAPERTURE_WBALANCING);
				InvalidateImage(_This, EImgID.ID.ALL_INFOCUS_IMAGE);
				InvalidateImage(_This, EImgID.ID.ALL_INFOCUS_IMAGE_EXCLVIGNETTING);
				InvalidateImage(_This, EImgID.ID.ALL_INFOCUS_IMAGE_WBALANCING);
				InvalidateImage(_This, EImgID.ID.REFOCUS_LAYER_BASE);
			}
			break;

			// Full-band changes drop the vignetting-excluded and white-balanced variants of three
			// images, but not FULL_BAND itself.
			case (EPar.ID.LEVEL_FULLBAND):
			{
				InvalidateImage(_This, EImgID.ID.ALL_INFOCUS_IMAGE_EXCLVIGNETTING);
				InvalidateImage(_This, EImgID.ID.FULL_BAND_EXCLVIGNETTING);
				InvalidateImage(_This, EImgID.ID.NORMALIZED_SUBAPERTURE_EXCLVIGNETTING);
				InvalidateImage(_This, EImgID.ID.ALL_INFOCUS_IMAGE_WBALANCING);
				InvalidateImage(_This, EImgID.ID.FULL_BAND_WBALANCING);
				InvalidateImage(_This, EImgID.ID.NORMALIZED_SUBAPERTURE_WBALANCING);
			}
			break;

			case (EPar.ID.LEVEL_IMAGE):
			case (EPar.ID.LEVEL_IMAGEARRAY):
			case (EPar.ID.LEVEL_SUBAPERTURE):
			{
				InvalidateImage(_This, EImgID.ID.VERIFICATION_BAND);
			}
			break;

			default:
			{
				// All five ranges are inclusive at both ends. A parameter in any of them
				// invalidates only the verification band.
				if ((ePar >= EPar.ID.FULLBAND_FLEXGRID && ePar <= EPar.ID.FULLBAND_Z_ESTIMATE)
					|| (ePar >= EPar.ID.FULLBAND_RECENTERING && ePar <= EPar.ID.FULLBAND_CURVE180)
					|| (ePar >= EPar.ID.LEVEL_ALLINFOCUSLAYER && ePar <= EPar.ID.ALLINFOCUSLAYER_LAST)
					|| (ePar >= EPar.ID.LEVEL_FILE && ePar <= EPar.ID.FILE_LAST)
					|| (ePar >= EPar.ID.LEVEL_VIEW && ePar <= EPar.ID.VIEW_LAST))
				{
					InvalidateImage(_This, EImgID.ID.VERIFICATION_BAND);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Builds the end iterator in _Result by pointing it at the head node and registering it with
	/// the tree through TreeAdopt, then returns _Result.
	/// </summary>
	unsafe internal static ia* TreeEnd(hz* _This, ia *_Result)
	{
		_Result->_Ptr = _This->_Myhead;
		TreeAdopt((_Iterator_base0 *)_Result, _This);
		return _Result;
	}

	/// <summary>
	/// Frees the subtree under _Rootnode. It recurses into each right child and walks the left
	/// chain in a loop, destroying each node's value before freeing the node. A nil root frees
	/// nothing, and the recursion depth stays within the tree's height.
	/// </summary>
	unsafe internal static void TreeErase(hz *_This, ie._Node *_Rootnode)
	{
		ie._Node *_Node = _Rootnode;
		if (_Rootnode->_Isnil == 0)
		{
			do
			{
				TreeErase(_This, _Node->_Right);
				_Node = _Node->_Left;
				// _Node already holds the left child, so the current node can be freed without
				// losing the way down.
				TreeDestroyValue(&_This->_Alval, ImageIdOf(&_Rootnode->_Myval));
				TreeFreeNode(&_This->_Alnod, _Rootnode, 1);
				_Rootnode = _Node;
			}
			while (_Node->_Isnil == 0);
		}
	}
	/// <summary>
	/// The root is reached through the head node's parent link.
	/// </summary>
	unsafe internal static ie._Node **TreeRoot(hz* _This) { return &_This->_Myhead->_Parent; }
	unsafe internal static void TreeFreeHead(ig* _This) { TreeFreeNode(&_This->_Alnod, _This->_Myhead, 1); }
	unsafe internal static EImgID.ID* TreeNodeImageId(ie._Node *_Pnode) { return (EImgID.ID*)&_Pnode->_Myval; }
	/// <summary>
	/// Increment and decrement move the iterator in place and return it, so calls can be chained.
	/// </summary>
	unsafe internal static hw* TreeIncrement(hw* _This)
	{
		TreeNext((ih *)_This);
		return _This;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool TreeIteratorsEqual(hw* _This, hw *_Right) { return _This->_Ptr == _Right->_Ptr; }
	unsafe internal static ie._Node *TreeIteratorNode(ih *_This) { return _This->_Ptr; }
	/// <summary>
	/// These accessors return field addresses, so callers can read or write node fields in place.
	/// ImageIdOf reads the start of a stored value as its image ID.
	/// </summary>
	unsafe internal static sbyte *TreeIsNil(ie._Node *_Pnode) { return &_Pnode->_Isnil; }
	unsafe internal static ie._Node **TreeLeft(ie._Node *_Pnode) { return &_Pnode->_Left; }
	unsafe internal static ie._Node **TreeParent(ie._Node * _Pnode) { return &_Pnode->_Parent; }
	unsafe internal static ie._Node **TreeRight(ie._Node *_Pnode) { return &_Pnode->_Right; }
	unsafe internal static ib *TreeValue(ie._Node *_Pnode) { return &_Pnode->_Myval; }
	unsafe internal static sbyte *TreeColor(ie._Node *_Pnode) { return &_Pnode->_Color; }
	unsafe internal static EImgID.ID *ImageIdOf(ib *_Val) { return (EImgID.ID *)_Val; }
	unsafe internal static hw *TreeDecrement(hw *_This)
	{
		TreePrev((ih *)_This);
		return _This;
	}

	unsafe internal static void cnx(CRxLFCameraFormat *_This) { }

	unsafe internal static CProjectionManager *cny(CProjectionManager *_This) { return _This; }
	unsafe internal static void cnz(CProjectionManager *_This) { }
	/// <summary>
	/// The type set here decides whether the depth and format calls below act at all.
	/// </summary>
	unsafe internal static void coa(CProjectionManager *_This, EProjectionType.ID eProjectionType) { _This->_eProjectionType = eProjectionType; }
	unsafe internal static EProjectionType.ID cob(CProjectionManager *_This) { 	return _This->_eProjectionType; }
	unsafe internal static void SetSpace(CProjectionManager *_This, ESpace.ID eSpace) { _This->_eSpace = eSpace; }
	unsafe internal static ESpace.ID GetSpace(CProjectionManager *_This) { return _This->_eSpace; }
	/// <summary>
	/// Only the ACQUISITION type is handled, and the current space is passed on to the acquisition
	/// overload. Any other type returns -1.
	/// </summary>
	unsafe internal static float VirtualDepthFromRelative(CProjectionManager *_This, float fRelativeDepth)
	{
		float dVD = -1.0f;

		if (_This->_eProjectionType == EProjectionType.ID.ACQUISITION)
			dVD = VirtualDepthFromRelative(&_This->_xProjectionAcquisition, fRelativeDepth, _This->_eSpace);

		return dVD;
	}

	/// <summary>
	/// A linear map into the acquisition depth range. With _dVDMin 2 and _dVDMax 6, fRelativeDepth
	/// 0.25 gives 2 + 4 × 0.25 = 3. Inputs outside 0..1 are not clamped, and any type other than
	/// ACQUISITION returns -1.
	/// </summary>
	unsafe internal static float InterpolateVirtualDepth(CProjectionManager *_This, float fRelativeDepth)
	{
		float dVD = -1;

		if (_This->_eProjectionType == EProjectionType.ID.ACQUISITION)
			dVD = (_This->_xProjectionAcquisition._dVDMax - _This->_xProjectionAcquisition._dVDMin) * fRelativeDepth + _This->_xProjectionAcquisition._dVDMin;

		return dVD;
	}

	unsafe internal static hh *GetAcquisitionProjection(CProjectionManager *_This)
	{
		return &_This->_xProjectionAcquisition;
	}

	/// <summary>
	/// Ignored unless the type is ACQUISITION, so the type has to be set before the format.
	/// </summary>
	unsafe internal static void SetProjectionFormat(CProjectionManager *_This, CRxLFCameraFormat *xLF)
	{
		if (_This->_eProjectionType == EProjectionType.ID.ACQUISITION)
			SetProjectionFormat(&_This->_xProjectionAcquisition, xLF);
	}

	unsafe internal static void cor(hh *e) { }
	unsafe internal static cj *GetProjectionParameter(hh *e) { return &e->_xProjectionParameter; }
	/// <summary>
	/// Converts from millimetres into eTargetSpace. CAMERA and OPTISPHERE set *dScale to 1,
	/// ABSOLUTE reads *dScale as an input value, and GRID passes the pointer so MmToGrid may write
	/// it. RELATIVE and unlisted spaces return false and leave *dScale unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool cox(hh *e, hi *vfSpcXPX_pxa, float *dScale, hi *vfSpc2MM_s, ESpace.ID eTargetSpace, CRxImageFormat *xF)
	{
		switch(eTargetSpace)
		{
			case (ESpace.ID.CAMERA):
			case (ESpace.ID.OPTISPHERE):
			{
				*dScale = 1.0f;

				return MmToCamera(e, vfSpcXPX_pxa, vfSpc2MM_s, xF);
			}
			case (ESpace.ID.RELATIVE):
			{
				return false;
			}
			case (ESpace.ID.ABSOLUTE):
			{
				return MmToAbsolute(e, vfSpcXPX_pxa, *dScale, vfSpc2MM_s, xF);
			}
			case (ESpace.ID.GRID):
			{
				return MmToGrid(e, vfSpcXPX_pxa, dScale, vfSpc2MM_s, xF);
			}
		}
		return false;
	}

	/// <summary>
	/// Converts from eSourceSpace into millimetres, the reverse direction of cox. Unlike cox,
	/// RELATIVE writes 0 to *dScale before returning false, and ABSOLUTE passes the scale pointer
	/// instead of its value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal static bool coz(hh *e, hi *vfSpc2MM_s, float *dScale, hi *vfSpcXPX_pxa, ESpace.ID eSourceSpace, CRxImageFormat *xF)
	{
		switch(eSourceSpace)
		{
			case (ESpace.ID.CAMERA):
			case (ESpace.ID.OPTISPHERE):
			{
				*dScale = 1.0f;

				return CameraToMm(e, vfSpc2MM_s, vfSpcXPX_pxa, xF);
			}
			case (ESpace.ID.RELATIVE):
			{
				*dScale = 0.0f;

				return false;
			}
			case (ESpace.ID.ABSOLUTE):
			{
				return AbsoluteToMm(e, vfSpc2MM_s, dScale, vfSpcXPX_pxa, xF);
			}
			case (ESpace.ID.GRID):
			{
				return GridToMm(e, vfSpc2MM_s, dScale, vfSpcXPX_pxa, xF);
			}
		}

		return false;
	}

	/// <summary>
	/// Gives millimetres as (dVD - 1) times the coefficient for lens index 0..11; for example, dVD
	/// 3 with a coefficient of 2.5 gives 5. A zero _dFDistFnc2 returns -1 for every index, and an
	/// index outside 0..11 returns 0.
	/// </summary>
	unsafe internal static float VirtualDepthToMm(cj *e, float *dVD, int *iLensTypeIdx)
	{
		if (e->_dFDistFnc2 != 0.0)
		{
			switch (*iLensTypeIdx)
			{
				case (0):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc2);
				}
				case (1):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc7);
				}
				case (2):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc12);
				}
				case (3):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc17);
				}
				case (4):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc22);
				}
				case (5):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc27);
				}
				case (6):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc32);
				}
				case (7):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc37);
				}
				case (8):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc42);
				}
				case (9):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc47);
				}
				case (10):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc52);
				}
				case (11):
				{
					return (float)((*dVD - 1.0) * e->_dFDistFnc57);
				}
			}
		}
		else
		{
			return -1.0f;
		}

		return 0.0f;
	}

	/// <summary>
	/// The inverse of VirtualDepthToMm for the same index and a nonzero coefficient: 5 mm with a
	/// coefficient of 2.5 gives 5 / 2.5 + 1 = 3. An index outside 0..11 returns 0.
	/// </summary>
	unsafe internal static float MmToVirtualDepth(cj *e, float *dZMM, int *iLensTypeIdx)
	{
		switch (*iLensTypeIdx)
		{
			case (0):
			{
				return (float)(*dZMM / e->_dFDistFnc2 + 1.0);
			}
			case (1):
			{
				return (float)(*dZMM / e->_dFDistFnc7 + 1.0);
			}
			case (2):
			{
				return (float)(*dZMM / e->_dFDistFnc12 + 1.0);
			}
			case (3):
			{
				return (float)(*dZMM / e->_dFDistFnc17 + 1.0);
			}
			case (4):
			{
				return (float)(*dZMM / e->_dFDistFnc22 + 1.0);
			}
			case (5):
			{
				return (float)(*dZMM / e->_dFDistFnc27 + 1.0);
			}
			case (6):
			{
				return (float)(*dZMM / e->_dFDistFnc32 + 1.0);
			}
			case (7):
			{
				return (float)(*dZMM / e->_dFDistFnc37 + 1.0);
			}
			case (8):
			{
				return (float)(*dZMM / e->_dFDistFnc42 + 1.0);
			}
			case (9):
			{
				return (float)(*dZMM / e->_dFDistFnc47 + 1.0);
			}
			case (10):
			{
				return (float)(*dZMM / e->_dFDistFnc52 + 1.0);
			}
			case (11):
			{
				return (float)(*dZMM / e->_dFDistFnc57 + 1.0);
			}

			default:
			{
				return 0.0f;
			}
		}
	}

	/// <summary>
	/// Maps sensor millimetres, with the origin at the image centre, to pixels using the sensor
	/// size _fW, _fH and the format's pixel size. X is mirrored and Y is not. With 100×80 pixels,
	/// _fW 10 and _fH 8, the point (2, 1) mm gives x = floor(50 - 20) = 30 and y = floor(10 + 40) =
	/// 50.
	/// </summary>
	unsafe internal static void SensorMmToPixel(cn *e, io* viPosPX_pxa, cg *vfPosMM_s, CRxImageFormat *xF)
	{
		float fHeightPX;
		float fWidthPX;

		fWidthPX = (float)xF->iWidth;
		fHeightPX = (float)xF->iHeight;

		viPosPX_pxa->_iX = (int)floor(+fWidthPX * 0.5f - vfPosMM_s->_fX * fWidthPX / e->_fW);
		viPosPX_pxa->_iY = (int)floor(+vfPosMM_s->_fY * fHeightPX / e->_fH + fHeightPX * 0.5f);

	}
}
