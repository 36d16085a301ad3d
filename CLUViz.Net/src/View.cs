namespace CLUViz.Net
{
	public partial class View
	{
		// Destroys the native view once no one else holds it (waits AccessTimeout ms).
		public void Destroy()
		{
			if (!m_Lock.WaitOne(m_iAccessTimeout))
			{
				m_sLastError = "The view is in use: it could not be destroyed.";
				return;
			}
			try
			{
				if (m_iHandle > 0 && !NativeMethods.DestroyView(m_iHandle))
				{
					m_sLastError = "The view " + m_iHandle + " does not exist in the engine.";
				}
				m_iHandle = 0;
			}
			finally
			{
				m_Lock.ReleaseMutex();
			}
		}
	}
}
