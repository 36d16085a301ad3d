using System.Runtime.InteropServices;

namespace CLUViz.Net
{
	public enum EMouseEventType
	{
		None = 0,
		Move = 1,
		Down = 2,
		Drag = 3,
		Up = 4
	}

	public enum EMouseEventButton
	{
		None = 0,
		Left = 1,
		Right = 2,
		Middle = 3
	}

	// What the engine does after a handler saw the event: with NotHandled it moves the view itself.
	public enum EMouseEventReturnType
	{
		NotHandled = 0,
		Handled = 1
	}

	public delegate void ViewMouseEventHandler(SMouseEventData xData);

	// The engine's side of ViewMouseEventHandler: called with the native mouse event data.
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public unsafe delegate EMouseEventReturnType NativeViewMouseEventHandler(void* pNativeMouseEventData);
}
