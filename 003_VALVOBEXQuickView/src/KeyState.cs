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
		RightMouse	= 2,
		ShiftKey	= 4,
		CtrlKey		= 8,
		MiddleMouse	= 16,
		AltKey		= 32
	};
}
