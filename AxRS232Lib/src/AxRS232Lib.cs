/*
 * Wraps a COM ActiveX control, identified by a fixed CLSID, as a Windows Forms control so that
 * managed code can host it. AxRS232 forwards each property and method to the control's dispatch
 * interface held in ocx, which AttachInterfaces fills once the control exists. Until then, every
 * public member throws InvalidActiveXStateException. CreateSink connects a listener object to the
 * control's event connection point, and DetachSink later disconnects it through the stored cookie.
 */
namespace AxRS232Lib {
    using System.Runtime.InteropServices;
    using System;
    
    
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{5341b74b-b1fb-46d9-a646-80e47e71caba}")]
    public class AxRS232 : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Stays null until AttachInterfaces succeeds. Every public member checks it before calling
        /// through, so null means the control is not created yet or the interface cast failed.
        /// </summary>
        private RS232Lib._DRS232 ocx;
        
        private AxRS232EventMulticaster eventMulticaster;
        
        /// <summary>
        /// Set by CreateSink and used only by DetachSink. If CreateSink failed, it stays null,
        /// Disconnect throws, and DetachSink swallows that exception.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        public AxRS232() : 
                base("5341b74b-b1fb-46d9-a646-80e47e71caba") {
            // Lets AxHost offer AboutBox as the control's about box. Invoking it before ocx is set
            // throws InvalidActiveXStateException.
            this.SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(this.AboutBox));
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string DefaultDestination {
            get {
                // Every member uses this guard. The exception names the member and whether it was
                // a get, a set or a method call.
                if ((ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultDestination", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.DefaultDestination;
            }
            set {
                if ((ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DefaultDestination", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.DefaultDestination = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string HostApplication {
            get {
                if ((ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HostApplication", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.HostApplication;
            }
            set {
                if ((ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("HostApplication", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.HostApplication = value;
            }
        }
        
        /// <summary>
        /// Both strings are marshalled as BSTRs.
        /// </summary>
        public virtual void SetString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string key, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string value) {
            if ((ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetString", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.SetString(key, value);
        }
        
        public virtual int GetConnectionType() {
            if ((ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetConnectionType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.GetConnectionType();
        }
        
        public virtual void ShowTransferDlg() {
            if ((ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShowTransferDlg", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ShowTransferDlg();
        }
        
        public virtual void AboutBox() {
            if ((ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.AboutBox();
        }
        
        protected override void CreateSink() {
            try {
                // Depends on ocx already being set. With a null ocx, the cookie constructor fails
                // and the catch drops the error, so the control then raises no events to this
                // listener.
                this.eventMulticaster = new AxRS232EventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(RS232Lib._DRS232Events));
            }
            catch (System.Exception ) {
            }
        }
        
        protected override void DetachSink() {
            try {
                // Any failure here is ignored, so detaching never throws, even when no connection
                // was ever made.
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        
        protected override void AttachInterfaces() {
            try {
                // If the object does not implement _DRS232, the cast throws and the catch leaves
                // ocx null. Later calls then fail with InvalidActiveXStateException rather than at
                // creation.
                this.ocx = ((RS232Lib._DRS232)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
    }
    
    /// <summary>
    /// CreateSink registers this as the sink for _DRS232Events, keeping parent so events can be
    /// tied to the hosting control.
    /// </summary>
    public class AxRS232EventMulticaster : RS232Lib._DRS232Events {
        
        private AxRS232 parent;
        
        public AxRS232EventMulticaster(AxRS232 parent) {
            this.parent = parent;
        }
    }
}
