using System;

namespace CLUViz.Net
{
	public partial class EngineCtrl
	{
		// Starts the engine with its environment (resource) path and the script its views load.
		public void Start(string sEnvPath, string sScriptPath)
		{
			if (m_bEngineOK)
			{
				End();
			}
			if (!NativeMethods.StartEngine(sEnvPath, sScriptPath))
			{
				throw new InvalidOperationException("The CLUViz engine could not be started with environment path '" + sEnvPath + "'.");
			}
			m_sScriptPath = sScriptPath;
			m_bEngineOK = true;
		}

		public void End()
		{
			NativeMethods.EndEngine();
			m_bEngineOK = false;
		}
	}
}
