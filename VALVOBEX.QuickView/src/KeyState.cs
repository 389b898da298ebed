using System;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Bits of DragEventArgs.KeyState: mouse buttons and modifier keys during drag and drop
	/// </summary>
	[Flags]
	public enum KeyState
	{
		LeftMouse	= 1,
		ShiftKey	= 4,
		CtrlKey		= 8
	};
}
