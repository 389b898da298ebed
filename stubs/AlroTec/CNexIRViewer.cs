// Stand-in for the IR camera maker's viewer control (COM library AlroTec): a control implementing
// INexIRViewer that paints the open IR image of its SDK object in the current palette and zoom, with the
// temperature scale and the analysis symbols, and raises _INexIRViewerEvents to the sinks connected
// through its connection point. Its drawing tools (none, spot, area) sit on a small tool strip.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using MTXSDKLib;

namespace AlroTec
{
	[Guid("6C0E2B61-3D5A-4B8E-9F21-7A4D5C3B2E10")]
	public interface INexIRViewer
	{
		object IMtxIRSDK { get; }
		short TempUnit { get; set; }
		short DistUnit { get; set; }
		short FlyingSpotEnabled { get; }
		short AnalysisEnabled { get; set; }
		void HideLabels(int bHide);
		int DeleteSelectedAnalysis(int bSpotOnly);
		void EnableFlyingSpot(int bEnable);
		int OpenIRImage(string bsFileName);
	}

	[Guid("9E4A7D12-58C3-4F0B-A6E2-1B7C9D3F5A24")]
	public interface _INexIRViewerEvents
	{
		void DrawToolChanged(int nDrawTool);
		void FlyingSpotChanged(string bsNewValue);
		void DoubleClick();
		void LeftClick();
		void MouseWheel(short nForward, short nState);
		void RightClick();
		void AnalysisUpdated(int nAnaID);
		void ImageUpdated();
	}

	/// <summary>The viewer; drawing tools: 0 none (select), 1 spot, 2 area.</summary>
	[Guid("674f43fc-82e9-48c7-995e-30e1f8a46693")]
	public class CNexIRViewer : UserControl, INexIRViewer, IConnectionPointContainer, IConnectionPoint
	{
		class Canvas : Control
		{
			public Canvas() { SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true); }
		}

		MtxIRSDK sdk = new MtxIRSDK();
		Dictionary<int, _INexIRViewerEvents> sinks = new Dictionary<int, _INexIRViewerEvents>();
		int nextCookie, drawTool;
		bool flyingSpot, hideLabels;
		short analysisEnabled;
		ToolStrip tools = new ToolStrip();
		Panel area = new Panel();
		Canvas canvas = new Canvas();
		Bitmap view;
		MtxIRSDK.Analysis selected;
		bool open { get { return sdk.Width > 0; } }
		Point down;

		public CNexIRViewer()
		{
			BackColor = Color.White;
			area.AutoScroll = true;
			area.Dock = DockStyle.Fill;
			area.Controls.Add(canvas);
			area.Resize += delegate { Place(); };
			string[] names = { "Select", "Spot", "Area" };
			for (int i = 0; i < names.Length; i++)
			{
				int tool = i;
				ToolStripButton button = new ToolStripButton(names[i]);
				button.Checked = i == 0;
				button.Click += delegate { SetDrawTool(tool); };
				tools.Items.Add(button);
			}
			tools.Visible = false;
			Controls.Add(area);
			Controls.Add(tools);
			canvas.Paint += Canvas_Paint;
			canvas.MouseDown += Canvas_MouseDown;
			canvas.MouseUp += Canvas_MouseUp;
			canvas.MouseMove += Canvas_MouseMove;
			canvas.DoubleClick += delegate { Fire(s => s.DoubleClick()); };
			canvas.MouseWheel += delegate(object o, MouseEventArgs e)
			{
				short state = (short)(((ModifierKeys & Keys.Shift) != 0 ? 4 : 0) | ((ModifierKeys & Keys.Control) != 0 ? 8 : 0));
				Fire(s => s.MouseWheel((short)(e.Delta > 0 ? 1 : 0), state));
			};
			sdk.Changed += Sdk_Changed;
		}

		#region INexIRViewer

		public object IMtxIRSDK { get { return sdk; } }
		public short TempUnit { get { return sdk.TempUnit; } set { sdk.SetUnits(value, sdk.DistUnit); } }
		public short DistUnit { get { return sdk.DistUnit; } set { sdk.SetUnits(sdk.TempUnit, value); } }
		public short FlyingSpotEnabled { get { return (short)(flyingSpot ? 1 : 0); } }

		public short AnalysisEnabled
		{
			get { return analysisEnabled; }
			set { analysisEnabled = value; tools.Visible = value != 0; }
		}

		public void HideLabels(int bHide)
		{
			hideLabels = bHide != 0;
			Redraw();
		}

		public int DeleteSelectedAnalysis(int bSpotOnly)
		{
			if (selected == null || bSpotOnly != 0 && selected.Type != (int)AnalysisType.anaPoint)
				return 0;
			MtxIRSDK.Analysis a = selected;
			selected = null;
			sdk.RemoveAnalysis(a);
			return 1;
		}

		public void EnableFlyingSpot(int bEnable)
		{
			flyingSpot = bEnable != 0;
			if (!flyingSpot)
				Fire(s => s.FlyingSpotChanged(""));
		}

		public int OpenIRImage(string bsFileName)
		{
			try
			{
				selected = null;
				return sdk.Open(bsFileName);
			}
			catch
			{
				return 0;
			}
		}

		#endregion

		#region Connection point

		/// <summary>
		/// Enumeration throws NotImplementedException in this stub, here and in EnumConnections,
		/// unlike the COM IConnectionPointContainer and IConnectionPoint interfaces, which return
		/// an enumerator.
		/// </summary>
		void IConnectionPointContainer.EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }

		void IConnectionPointContainer.FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			// Here an unknown interface throws ArgumentException, whereas COM's
			// FindConnectionPoint returns CONNECT_E_NOCONNECTION.
			if (riid != typeof(_INexIRViewerEvents).GUID)
				throw new ArgumentException("No connection point for " + riid);
			ppCP = this;
		}

		void IConnectionPoint.GetConnectionInterface(out Guid pIID) { pIID = typeof(_INexIRViewerEvents).GUID; }
		void IConnectionPoint.GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
		void IConnectionPoint.EnumConnections(out IEnumConnections ppEnum) { throw new NotImplementedException(); }

		void IConnectionPoint.Advise(object pUnkSink, out int pdwCookie)
		{
			sinks[++nextCookie] = (_INexIRViewerEvents)pUnkSink;
			pdwCookie = nextCookie;
		}

		/// <summary>
		/// This stub silently ignores an unknown cookie, whereas COM's Unadvise returns
		/// CONNECT_E_NOCONNECTION for one.
		/// </summary>
		void IConnectionPoint.Unadvise(int dwCookie) { sinks.Remove(dwCookie); }

		void Fire(Action<_INexIRViewerEvents> call)
		{
			foreach (_INexIRViewerEvents sink in new List<_INexIRViewerEvents>(sinks.Values))
				call(sink);
		}

		#endregion

		void SetDrawTool(int tool)
		{
			drawTool = tool;
			for (int i = 0; i < tools.Items.Count; i++)
				((ToolStripButton)tools.Items[i]).Checked = i == tool;
			Fire(s => s.DrawToolChanged(tool));
		}

		void Sdk_Changed(int kind, int id)
		{
			Redraw();
			if (kind < 2)
				Fire(s => s.ImageUpdated());
			if (kind > 0)
				Fire(s => s.AnalysisUpdated(id));
		}

		// The picture is drawn anew on the next paint; only the thread that owns the control touches it.
		void Redraw()
		{
			view = null;
			if (!InvokeRequired)
				Place();
		}

		void Place()
		{
			Size size = open ? new Size((int)(sdk.Width * sdk.Zoom) + 80, Math.Max((int)(sdk.Height * sdk.Zoom), 100)) : Size.Empty;
			canvas.Size = size;
			canvas.Location = new Point(Math.Max(0, (area.ClientSize.Width - size.Width) / 2) + area.AutoScrollPosition.X,
				Math.Max(0, (area.ClientSize.Height - size.Height) / 2) + area.AutoScrollPosition.Y);
			canvas.Invalidate();
		}

		Point ImagePoint(Point p) { return new Point((int)(p.X / sdk.Zoom), (int)(p.Y / sdk.Zoom)); }

		void Canvas_Paint(object sender, PaintEventArgs e)
		{
			if (!open)
				return;
			if (view == null)
				view = sdk.Render(7, sdk.Zoom, !hideLabels);
			e.Graphics.DrawImage(view, 0, 0, view.Width, view.Height);
			if (selected != null)
				using (Pen pen = new Pen(Color.Yellow) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash })
					e.Graphics.DrawRectangle(pen, Rectangle.Inflate(sdk.Bounds(selected, sdk.Zoom), 2, 2));
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			canvas.Focus();
		}

		void Canvas_MouseDown(object sender, MouseEventArgs e)
		{
			canvas.Focus();
			down = e.Location;
		}

		void Canvas_MouseUp(object sender, MouseEventArgs e)
		{
			Point p = ImagePoint(e.Location), q = ImagePoint(down);
			bool inside = open && p.X < sdk.Width && p.Y < sdk.Height;
			if (e.Button == MouseButtons.Right)
			{
				selected = inside ? sdk.HitTest(p.X, p.Y) : null;
				canvas.Invalidate();
				Fire(s => s.RightClick());
				return;
			}
			if (e.Button != MouseButtons.Left)
				return;
			if (inside && analysisEnabled != 0 && drawTool == 1)
				sdk.AddAnalysis(AnalysisType.anaPoint, p.X, p.Y, p.X, p.Y);
			else if (inside && analysisEnabled != 0 && drawTool == 2)
			{
				// A click gives a 16 x 16 area around the point, a drag the dragged rectangle.
				Rectangle r = Math.Abs(p.X - q.X) < 3 && Math.Abs(p.Y - q.Y) < 3 ? new Rectangle(p.X - 8, p.Y - 8, 16, 16)
					: Rectangle.FromLTRB(Math.Min(p.X, q.X), Math.Min(p.Y, q.Y), Math.Max(p.X, q.X), Math.Max(p.Y, q.Y));
				r.Intersect(new Rectangle(0, 0, sdk.Width - 1, sdk.Height - 1));
				sdk.AddAnalysis(AnalysisType.anaArea, r.Left, r.Top, r.Right, r.Bottom);
			}
			else
			{
				selected = inside ? sdk.HitTest(p.X, p.Y) : null;
				canvas.Invalidate();
			}
			Fire(s => s.LeftClick());
		}

		void Canvas_MouseMove(object sender, MouseEventArgs e)
		{
			if (flyingSpot && open)
			{
				Point p = ImagePoint(e.Location);
				Fire(s => s.FlyingSpotChanged(sdk.ReadingAt(p.X, p.Y)));
			}
		}
	}
}
