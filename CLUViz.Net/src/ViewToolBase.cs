using Jalrono;

namespace CLUViz.Net
{
	public partial class ViewToolBase
	{
		// Id of the tool's vertex buffer in the view's engine, 0 for none.
		private int m_iObjectId;

		public void AttachTo(ViewCtrl xViewCtrl)
		{
			Detach();
			m_xViewCtrl = xViewCtrl;
			_LoadToolScript();
		}

		// Drops the tool's vertex buffer from its view and leaves the view.
		public unsafe void Detach()
		{
			if (m_xViewCtrl == null)
			{
				return;
			}
			if (m_iObjectId != 0)
			{
				NativeMethods.DeleteViewObject(m_xViewCtrl.ViewHandle, m_iObjectId);
				m_iObjectId = 0;
			}
			m_xObject.pxData = null;
			m_xObject.iCount = 0;
			m_xViewCtrl = null;
		}

		// Gives the tool a vertex buffer of iCount vertices in its view's engine, replacing the last one;
		// fill it with _SetVertex, then invalidate the view. Null when the tool has no view.
		protected unsafe SStdVertex* _NewObject(int iCount, EGlDrawMode.ID eMode)
		{
			if (m_xViewCtrl == null)
			{
				return null;
			}
			int iHandle = m_xViewCtrl.ViewHandle;
			if (m_iObjectId != 0)
			{
				NativeMethods.DeleteViewObject(iHandle, m_iObjectId);
			}
			m_xObject.pxData = NativeMethods.NewViewObject(iHandle, iCount, eMode, out m_iObjectId);
			m_xObject.iCount = m_xObject.pxData != null ? iCount : 0;
			m_xObject.eMode = eMode;
			m_xObject.bUseVertex = true;
			m_xObject.bUseColor = true;
			return m_xObject.pxData;
		}
	}
}
