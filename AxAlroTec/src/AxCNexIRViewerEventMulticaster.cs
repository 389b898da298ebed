/*
 * Receives callbacks from the viewer's event interface and forwards each to the owning wrapper,
 * which raises the matching event with itself as sender. Callbacks that carry values pack them
 * into an event-argument object; the others pass a new, empty EventArgs.
 */
namespace AxAlroTec
{
	
	public class AxCNexIRViewerEventMulticaster: AlroTec._INexIRViewerEvents
	{
		
		/// <summary>
		/// Set once in the constructor. Every callback dereferences it, so a null parent makes each
		/// callback throw.
		/// </summary>
		private AxAlroTec.AxCNexIRViewer parent;
		
		public AxCNexIRViewerEventMulticaster(AxAlroTec.AxCNexIRViewer parent)
		{
			this.parent = parent;
		}
		
		public virtual void DrawToolChanged(int nDrawTool)
		{
			_INexIRViewerEvents_DrawToolChangedEvent e = new _INexIRViewerEvents_DrawToolChangedEvent(nDrawTool);
			parent.RaiseOnDrawToolChanged(parent, e);
		}
		
		public virtual void FlyingSpotChanged(string bsNewValue)
		{
			_INexIRViewerEvents_FlyingSpotChangedEvent e = new _INexIRViewerEvents_FlyingSpotChangedEvent(bsNewValue);
			parent.RaiseOnFlyingSpotChanged(parent, e);
		}
		
		public virtual void DoubleClick()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnDoubleClickEvent(parent, e);
		}
		
		public virtual void LeftClick()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnLeftClick(parent, e);
		}
		
		/// <summary>
		/// Both shorts are passed through unchanged in argument order; their meaning is left to the
		/// handlers.
		/// </summary>
		public virtual void MouseWheel(short nForward, short nState)
		{
			_INexIRViewerEvents_MouseWheelEvent e = new _INexIRViewerEvents_MouseWheelEvent(nForward, nState);
			parent.RaiseOnMouseWheelEvent(parent, e);
		}
		
		public virtual void RightClick()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnRightClick(parent, e);
		}
		
		public virtual void AnalysisUpdated(int nAnaID)
		{
			_INexIRViewerEvents_AnalysisUpdatedEvent e = new _INexIRViewerEvents_AnalysisUpdatedEvent(nAnaID);
			parent.RaiseOnAnalysisUpdated(parent, e);
		}
		
		public virtual void ImageUpdated()
		{
			System.EventArgs e = new System.EventArgs();
			parent.RaiseOnImageUpdated(parent, e);
		}
	}
}
