/*
 * Hosts a COM ActiveX viewer control inside Windows Forms by deriving from AxHost with a fixed
 * CLSID, and exposes the control's properties, methods and COM events as .NET members. AxHost
 * drives the setup: AttachInterfaces stores the control's INexIRViewer interface in ocx,
 * CreateSink registers an AxCNexIRViewerEventMulticaster on the _INexIRViewerEvents connection
 * point, and DetachSink disconnects it. Every property and method forwards to ocx and throws
 * InvalidActiveXStateException while ocx is null. Notifications reach subscribers through the
 * internal RaiseOn methods, which invoke the private delegate fields kept by the event accessors.
 * The argument classes and delegate types at the end carry each event's values.
 */
namespace AxAlroTec
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID here must match the string given to the base constructor. DesignTimeVisible lets
    /// the control appear in the designer, and DefaultEvent makes a designer double-click wire up
    /// ImageUpdated.
    /// </summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{674f43fc-82e9-48c7-995e-30e1f8a46693}")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.ComponentModel.DefaultEventAttribute("ImageUpdated")]
    public class AxCNexIRViewer : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Interface to the hosted control, null until AttachInterfaces succeeds. Every member
        /// checks it before forwarding, so a call made before the control exists, or after a failed
        /// cast, throws InvalidActiveXStateException instead of a NullReferenceException.
        /// </summary>
        private AlroTec.INexIRViewer ocx = null;
        /// <summary>
        /// Sink object built in CreateSink and given a reference to this control; it is the object
        /// registered with the COM connection point.
        /// </summary>
        private AxCNexIRViewerEventMulticaster eventMulticaster = null;
        /// <summary>
        /// Connection point registration that DetachSink disconnects. It stays null if CreateSink
        /// fails before assigning it.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie = null;
        
        /// <summary>
        /// Backing delegates, one per event below. Null means nobody is subscribed, and within this
        /// class each is invoked only by its matching RaiseOn method.
        /// </summary>
        private _INexIRViewerEvents_DrawToolChangedEventHandler _DrawToolChangedEvent = null;
        
        private _INexIRViewerEvents_FlyingSpotChangedEventHandler _FlyingSpotChangedEvent = null;
        
        private System.EventHandler _DoubleClickEventEvent = null;
        
        private System.EventHandler _LeftClickEvent = null;
        
        private _INexIRViewerEvents_MouseWheelEventHandler _MouseWheelEventEvent = null;
        
        private System.EventHandler _RightClickEvent = null;
        
        private _INexIRViewerEvents_AnalysisUpdatedEventHandler _AnalysisUpdatedEvent = null;
        
        private System.EventHandler _ImageUpdatedEvent = null;
        
        /// <summary>
        /// Hands the CLSID to AxHost so it can create the COM control. The typed interface is not
        /// available until AttachInterfaces runs, so members cannot be used from here.
        /// </summary>
        public AxCNexIRViewer() : 
                base("674f43fc-82e9-48c7-995e-30e1f8a46693")
        {
        }

        /// <summary>
        /// Hidden serialization keeps the designer from writing this live value into the form's
        /// InitializeComponent code. The value comes back untyped as object, so callers must cast
        /// it themselves.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual object IMtxIRSDK
        {
            get
            {
                // Guard used by every member. It reports the member name and the access kind (get,
                // set or invoke) when the control interface is absent.
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IMtxIRSDK", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IMtxIRSDK;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual short TempUnit
        {
            get
            {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TempUnit", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.TempUnit;
            }
            set
            {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TempUnit", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TempUnit = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual short DistUnit
        {
            get
            {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DistUnit", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DistUnit;
            }
            set
            {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DistUnit", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DistUnit = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual short FlyingSpotEnabled
        {
            get
            {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FlyingSpotEnabled", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.FlyingSpotEnabled;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual short AnalysisEnabled
        {
            get
            {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AnalysisEnabled", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AnalysisEnabled;
            }
            set
            {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AnalysisEnabled", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AnalysisEnabled = value;
            }
        }
        
        /// <summary>
        /// Custom accessors store handlers in the private field. Synchronized makes each add and
        /// remove lock on this instance, so concurrent subscriptions cannot overwrite each other's
        /// result. Delegate.Combine with a null field returns the new handler alone, and removing
        /// the last handler sets the field back to null.
        /// </summary>
        public event _INexIRViewerEvents_DrawToolChangedEventHandler DrawToolChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._DrawToolChangedEvent = ((_INexIRViewerEvents_DrawToolChangedEventHandler)(System.Delegate.Combine(this._DrawToolChangedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._DrawToolChangedEvent = ((_INexIRViewerEvents_DrawToolChangedEventHandler)(System.Delegate.Remove(this._DrawToolChangedEvent, value)));
            }
        }
        
        public event _INexIRViewerEvents_FlyingSpotChangedEventHandler FlyingSpotChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._FlyingSpotChangedEvent = ((_INexIRViewerEvents_FlyingSpotChangedEventHandler)(System.Delegate.Combine(this._FlyingSpotChangedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._FlyingSpotChangedEvent = ((_INexIRViewerEvents_FlyingSpotChangedEventHandler)(System.Delegate.Remove(this._FlyingSpotChangedEvent, value)));
            }
        }
        
        /// <summary>
        /// The Event suffix keeps this separate from the DoubleClick event inherited from Control;
        /// MouseWheelEvent below is named the same way for the same reason.
        /// </summary>
        public event System.EventHandler DoubleClickEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._DoubleClickEventEvent = ((System.EventHandler)(System.Delegate.Combine(this._DoubleClickEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._DoubleClickEventEvent = ((System.EventHandler)(System.Delegate.Remove(this._DoubleClickEventEvent, value)));
            }
        }
        
        public event System.EventHandler LeftClick {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._LeftClickEvent = ((System.EventHandler)(System.Delegate.Combine(this._LeftClickEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._LeftClickEvent = ((System.EventHandler)(System.Delegate.Remove(this._LeftClickEvent, value)));
            }
        }
        
        public event _INexIRViewerEvents_MouseWheelEventHandler MouseWheelEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._MouseWheelEventEvent = ((_INexIRViewerEvents_MouseWheelEventHandler)(System.Delegate.Combine(this._MouseWheelEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._MouseWheelEventEvent = ((_INexIRViewerEvents_MouseWheelEventHandler)(System.Delegate.Remove(this._MouseWheelEventEvent, value)));
            }
        }
        
        public event System.EventHandler RightClick {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._RightClickEvent = ((System.EventHandler)(System.Delegate.Combine(this._RightClickEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._RightClickEvent = ((System.EventHandler)(System.Delegate.Remove(this._RightClickEvent, value)));
            }
        }
        
        /// <summary>
        /// Subscribers receive the analysis ID carried in _INexIRViewerEvents_AnalysisUpdatedEvent.
        /// </summary>
        public event _INexIRViewerEvents_AnalysisUpdatedEventHandler AnalysisUpdated {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._AnalysisUpdatedEvent = ((_INexIRViewerEvents_AnalysisUpdatedEventHandler)(System.Delegate.Combine(this._AnalysisUpdatedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._AnalysisUpdatedEvent = ((_INexIRViewerEvents_AnalysisUpdatedEventHandler)(System.Delegate.Remove(this._AnalysisUpdatedEvent, value)));
            }
        }
        
        /// <summary>
        /// ImageUpdated is the designer's default event for this control, as set by the class
        /// attribute.
        /// </summary>
        public event System.EventHandler ImageUpdated {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this._ImageUpdatedEvent = ((System.EventHandler)(System.Delegate.Combine(this._ImageUpdatedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this._ImageUpdatedEvent = ((System.EventHandler)(System.Delegate.Remove(this._ImageUpdatedEvent, value)));
            }
        }
        
        /// <summary>
        /// Flag parameters here and in the methods below are int, not bool, and are passed through
        /// unchanged.
        /// </summary>
        public virtual void HideLabels(int bHide)
        {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HideLabels", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.HideLabels(bHide);
        }
        
        /// <summary>
        /// Returns whatever int the control reports. This wrapper does not interpret the result.
        /// </summary>
        public virtual int DeleteSelectedAnalysis(int bSpotOnly)
        {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeleteSelectedAnalysis", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.DeleteSelectedAnalysis(bSpotOnly);
        }
        
        public virtual void EnableFlyingSpot(int bEnable)
        {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnableFlyingSpot", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EnableFlyingSpot(bEnable);
        }
        
        /// <summary>
        /// The file name reaches the control with no checks here, so a null or missing path is
        /// handled only by the control itself.
        /// </summary>
        public virtual int OpenIRImage(string bsFileName)
        {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OpenIRImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.OpenIRImage(bsFileName);
        }
        
        /// <summary>
        /// Creates the sink and connects it to the _INexIRViewerEvents connection point on ocx, so
        /// it depends on AttachInterfaces having set ocx first. An exception is only written to
        /// debug output. A failed registration therefore leaves methods and properties working, but
        /// no events reach subscribers.
        /// </summary>
        protected override void CreateSink()
        {
            try {
                this.eventMulticaster = new AxCNexIRViewerEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(AlroTec._INexIRViewerEvents));
            }
            catch (System.Exception e) {
                System.Diagnostics.Debug.WriteLine(e.ToString(), "Exception Occured while Creating Sink");
            }
        }
        
        /// <summary>
        /// Undoes the registration made in CreateSink. If cookie was never assigned, Disconnect
        /// throws; the exception is logged to debug output and swallowed.
        /// </summary>
        protected override void DetachSink()
        {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception e) {
                System.Diagnostics.Debug.WriteLine(e.ToString(), "Exception Occured while detaching from sink");
            }
        }
        
        /// <summary>
        /// Casts the object returned by GetOcx to INexIRViewer. If the cast throws, the exception
        /// is logged and ocx stays null, so every later member call raises
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try {
                this.ocx = ((AlroTec.INexIRViewer)(this.GetOcx()));
            }
            catch (System.Exception e) {
                System.Diagnostics.Debug.WriteLine(e.ToString(), "Exception Occured while attaching to interfaces");
            }
        }
        
        /// <summary>
        /// Invokes all subscribed handlers synchronously, in the order they were added. The null
        /// check skips the call when no handler is subscribed. An exception thrown by a handler
        /// propagates to the caller and stops the handlers after it.
        /// </summary>
        internal void RaiseOnDrawToolChanged(object sender, _INexIRViewerEvents_DrawToolChangedEvent e)
        {
            if ((this._DrawToolChangedEvent != null)) {
                this._DrawToolChangedEvent(sender, e);
            }
        }
        
        internal void RaiseOnFlyingSpotChanged(object sender, _INexIRViewerEvents_FlyingSpotChangedEvent e)
        {
            if ((this._FlyingSpotChangedEvent != null)) {
                this._FlyingSpotChangedEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Events without data pass the sender and EventArgs straight through. Only code inside
        /// this assembly can call these internal methods.
        /// </summary>
        internal void RaiseOnDoubleClickEvent(object sender, System.EventArgs e)
        {
            if ((this._DoubleClickEventEvent != null)) {
                this._DoubleClickEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnLeftClick(object sender, System.EventArgs e)
        {
            if ((this._LeftClickEvent != null)) {
                this._LeftClickEvent(sender, e);
            }
        }
        
        /// <summary>
        /// The argument object is passed to every handler as is, so a handler that changes its
        /// public fields changes them for the handlers that run after it.
        /// </summary>
        internal void RaiseOnMouseWheelEvent(object sender, _INexIRViewerEvents_MouseWheelEvent e)
        {
            if ((this._MouseWheelEventEvent != null)) {
                this._MouseWheelEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnRightClick(object sender, System.EventArgs e)
        {
            if ((this._RightClickEvent != null)) {
                this._RightClickEvent(sender, e);
            }
        }
        
        internal void RaiseOnAnalysisUpdated(object sender, _INexIRViewerEvents_AnalysisUpdatedEvent e)
        {
            if ((this._AnalysisUpdatedEvent != null)) {
                this._AnalysisUpdatedEvent(sender, e);
            }
        }
        
        internal void RaiseOnImageUpdated(object sender, System.EventArgs e)
        {
            if ((this._ImageUpdatedEvent != null)) {
                this._ImageUpdatedEvent(sender, e);
            }
        }
    }

/// <summary>
/// Argument holder for DrawToolChanged. It exposes the control's value as a public field set by the
/// constructor.
/// </summary>
public class _INexIRViewerEvents_DrawToolChangedEvent
{
    public int nDrawTool;
    public _INexIRViewerEvents_DrawToolChangedEvent(int nDrawTool)
    {
        this.nDrawTool = nDrawTool;
    }
}

/// <summary>
/// Carries the new value as a string exactly as the control supplies it; nothing parses or checks
/// it here.
/// </summary>
public class _INexIRViewerEvents_FlyingSpotChangedEvent
{
    public string bsNewValue;
    public _INexIRViewerEvents_FlyingSpotChangedEvent(string bsNewValue)
    {
        this.bsNewValue = bsNewValue;
    }
}

/// <summary>
/// Carries two short values from the control unchanged. Their meaning is defined by the control,
/// not by this class.
/// </summary>
public class _INexIRViewerEvents_MouseWheelEvent
{
    public short nForward;
    public short nState;
    public _INexIRViewerEvents_MouseWheelEvent(short nForward, short nState)
    {
        this.nForward = nForward;
        this.nState = nState;
    }
}

/// <summary>
/// Carries the analysis ID reported with AnalysisUpdated.
/// </summary>
public class _INexIRViewerEvents_AnalysisUpdatedEvent
{
    public int nAnaID;
    public _INexIRViewerEvents_AnalysisUpdatedEvent(int nAnaID)
    {
        this.nAnaID = nAnaID;
    }
}


/// <summary>
/// Handler signatures follow the sender-plus-argument pattern, so subscribers read the control's
/// values from the argument classes above.
/// </summary>
public delegate void _INexIRViewerEvents_AnalysisUpdatedEventHandler(object sender, _INexIRViewerEvents_AnalysisUpdatedEvent e);
public delegate void _INexIRViewerEvents_DrawToolChangedEventHandler(object sender, _INexIRViewerEvents_DrawToolChangedEvent e);
public delegate void _INexIRViewerEvents_FlyingSpotChangedEventHandler(object sender, _INexIRViewerEvents_FlyingSpotChangedEvent e);
public delegate void _INexIRViewerEvents_MouseWheelEventHandler(object sender, _INexIRViewerEvents_MouseWheelEvent e);
}
