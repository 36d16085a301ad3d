/*
 * Hosts a Windows Forms control on a ToolStrip, or hosts an empty one.
 */
using System.Windows.Forms;

public class MyCustomToolStripControlHost : ToolStripControlHost
{
    public MyCustomToolStripControlHost(Control c) :base(c)
    {  
    }

    public MyCustomToolStripControlHost()
        : base(new Control())
	{
	}	
}
