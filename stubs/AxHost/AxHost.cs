// Stand-in for the ActiveX host of Windows Forms (System.Windows.Forms.AxHost), whose Mono version hosts
// no control (COM/ActiveX is not implemented there); compiled into QuickView.exe in its place. It
// creates the control object whose class carries the host's CLSID as its Guid (in the assemblies that the
// program references), hosts it as a docked child, and connects event sinks through the object's
// IConnectionPointContainer.
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace System.Windows.Forms
{
	public abstract class AxHost : Control, ISupportInitialize
	{
		private Guid clsid;
		private object instance;

		protected AxHost(string clsid)
		{
			this.clsid = new Guid(clsid);
		}

		public ContainerControl ContainingControl { get; set; }

		public State OcxState { get; set; }

		protected void SetAboutBoxDelegate(AboutBoxDelegate d) { }

		protected object GetOcx()
		{
			return instance;
		}

		protected virtual void AttachInterfaces() { }
		protected virtual void CreateSink() { }
		protected virtual void DetachSink() { }

		public void BeginInit() { }

		/// <summary>Creates and hosts the control object; without one the wrapper's ocx stays null.</summary>
		public void EndInit()
		{
			if (instance != null)
				return;
			instance = CreateOcx();
			Control control = instance as Control;
			if (control != null)
			{
				control.Dock = DockStyle.Fill;
				Controls.Add(control);
			}
			AttachInterfaces();
			CreateSink();
		}

		private object CreateOcx()
		{
			foreach (AssemblyName name in GetType().Assembly.GetReferencedAssemblies())
			{
				try
				{
					Assembly assembly = Assembly.Load(name);
					if (assembly.GlobalAssemblyCache)
						continue;
					foreach (Type type in assembly.GetTypes())
						if (type.IsClass && type.IsDefined(typeof(GuidAttribute), false) && type.GUID == clsid)
							return Activator.CreateInstance(type);
				}
				catch
				{
				}
			}
			return null;
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (Controls.Count > 0)
				Controls[0].Focus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && instance != null)
				DetachSink();
			base.Dispose(disposing);
		}

		[AttributeUsage(AttributeTargets.Class)]
		public sealed class ClsidAttribute : Attribute
		{
			public ClsidAttribute(string clsid) { }
		}

		public enum ActiveXInvokeKind { MethodInvoke, PropertyGet, PropertySet }

		public class InvalidActiveXStateException : Exception
		{
			public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
				: base(kind + " " + name + ": the ActiveX control has not been created") { }
		}

		[Serializable]
		public class State { }

		public delegate void AboutBoxDelegate();

		/// <summary>Connects a sink to the source's connection point for an event interface.</summary>
		public class ConnectionPointCookie
		{
			private IConnectionPoint connectionPoint;
			private int cookie;

			public ConnectionPointCookie(object source, object sink, Type eventInterface)
			{
				Guid iid = eventInterface.GUID;
				((IConnectionPointContainer)source).FindConnectionPoint(ref iid, out connectionPoint);
				connectionPoint.Advise(sink, out cookie);
			}

			public void Disconnect()
			{
				if (connectionPoint != null)
					connectionPoint.Unadvise(cookie);
				connectionPoint = null;
			}
		}
	}
}
