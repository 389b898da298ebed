// Stand-in for the commercial UI library's shared and base parts (Infragistics.Shared, Infragistics.Win):
// keyed collections, Appearance and its enums, the status bar (UltraWinStatusBar) and the label (Misc).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>An object found by its key in a collection.</summary>
	public abstract class KeyedSubObjectBase
	{
		public string Key { get; set; }
	}

	/// <summary>A list of keyed objects, reached by index or by key.</summary>
	public class KeyedSubObjectsCollectionBase<T> : IEnumerable where T : KeyedSubObjectBase
	{
		internal readonly List<T> List = new List<T>();
		public int Count { get { return List.Count; } }
		public T this[int index] { get { return List[index]; } }
		public T this[string key]
		{
			get
			{
				T item = Find(key);
				if (item == null)
					throw new KeyNotFoundException("Key not found: " + key);
				return item;
			}
		}
		public bool Exists(string key) { return Find(key) != null; }
		internal T Find(string key) { return List.Find(delegate(T t) { return t.Key == key; }); }
		public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
	}
}

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }
	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal }
	public enum GradientAlignment { Default, Element, Client, Container, Form }
	public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
	public enum UIElementBorderStyle { Default, None, Solid, WindowsXPCommand }

	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);
	public class PropertyChangedEventArgs : EventArgs { }

	/// <summary>A filter that changes how a control's elements are drawn.</summary>
	public interface IUIElementDrawFilter { }

	public class FontData
	{
		public DefaultableBoolean Bold { get; set; }
	}

	/// <summary>Colors, image and text alignment of an element; the owner is told of changes.</summary>
	public class Appearance
	{
		internal EventHandler Changed;
		private object image;
		private Color backColor;
		private HAlign textHAlign;
		private VAlign textVAlign;
		private readonly FontData fontData = new FontData();

		public Appearance() { }
		public Appearance(string key, int hash) { }

		/// <summary>An index into the owner's image list, or an Image.</summary>
		public object Image { get { return image; } set { image = value; OnChanged(); } }
		public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
		public HAlign TextHAlign { get { return textHAlign; } set { textHAlign = value; OnChanged(); } }
		public VAlign TextVAlign { get { return textVAlign; } set { textVAlign = value; OnChanged(); } }
		public Color BackColor2 { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public GradientAlignment BackGradientAlignment { get; set; }
		public Alpha ThemedElementAlpha { get; set; }
		public TextTrimming TextTrimming { get; set; }
		public FontData FontData { get { return fontData; } }

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		internal Image GetImage(ImageList list)
		{
			if (image is Image)
				return (Image)image;
			if (image is int && list != null && (int)image >= 0 && (int)image < list.Images.Count)
				return list.Images[(int)image];
			return null;
		}
	}
}

namespace Infragistics.Win.UltraWinStatusBar
{
	using Infragistics.Shared;

	public enum PanelSizingMode { Default, Fixed, Automatic, Spring }

	public class UIElementMargins
	{
		public int Left, Top, Right, Bottom;
		public UIElementMargins(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
	}

	public class UltraStatusPanel : KeyedSubObjectBase
	{
		internal UltraStatusBar Owner;
		private string text = "";
		private bool visible = true;
		public string Text { get { return text; } set { text = value ?? ""; Repaint(); } }
		public bool Visible { get { return visible; } set { visible = value; Repaint(); } }
		public Appearance Appearance { get; set; }
		public PanelSizingMode SizingMode { get; set; }
		private void Repaint() { if (Owner != null) Owner.Invalidate(); }
	}

	public class StatusPanelsCollection : KeyedSubObjectsCollectionBase<UltraStatusPanel>
	{
		private readonly UltraStatusBar owner;
		internal StatusPanelsCollection(UltraStatusBar owner) { this.owner = owner; }
		public void AddRange(UltraStatusPanel[] panels)
		{
			foreach (UltraStatusPanel p in panels)
			{
				p.Owner = owner;
				List.Add(p);
			}
			owner.Invalidate();
		}
	}

	/// <summary>A status bar drawing its visible panels side by side; Spring panels share the free width.</summary>
	public class UltraStatusBar : Control
	{
		private readonly StatusPanelsCollection panels;
		private readonly List<Appearance> appearances = new List<Appearance>();

		public UltraStatusBar()
		{
			panels = new StatusPanelsCollection(this);
			Dock = DockStyle.Bottom;
			Height = 23;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public StatusPanelsCollection Panels { get { return panels; } }
		public List<Appearance> Appearances { get { return appearances; } }
		public UIElementBorderStyle BorderStylePanel { get; set; }
		public new UIElementMargins Padding { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			UIElementMargins m = Padding ?? new UIElementMargins(0, 0, 0, 0);
			Rectangle area = new Rectangle(m.Left, m.Top, Width - m.Left - m.Right, Height - m.Top - m.Bottom);
			List<UltraStatusPanel> shown = new List<UltraStatusPanel>();
			int springs = 0, fixedWidth = 0;
			foreach (UltraStatusPanel p in panels)
			{
				if (!p.Visible)
					continue;
				shown.Add(p);
				if (p.SizingMode == PanelSizingMode.Spring)
					springs++;
				else
					fixedWidth += PanelWidth(p);
			}
			int x = area.X;
			int spare = Math.Max(0, area.Width - fixedWidth - 2 * shown.Count);
			foreach (UltraStatusPanel p in shown)
			{
				int w = p.SizingMode == PanelSizingMode.Spring ? spare / springs : PanelWidth(p);
				Rectangle r = new Rectangle(x, area.Y, w, area.Height - 1);
				DrawPanel(e.Graphics, p, r);
				x += w + 2;
			}
		}

		private int PanelWidth(UltraStatusPanel p)
		{
			return Math.Max(100, TextRenderer.MeasureText(p.Text, PanelFont(p)).Width + 10);
		}

		private Font PanelFont(UltraStatusPanel p)
		{
			return p.Appearance != null && p.Appearance.FontData.Bold == DefaultableBoolean.True ? new Font(Font, FontStyle.Bold) : Font;
		}

		private void DrawPanel(Graphics g, UltraStatusPanel p, Rectangle r)
		{
			if (r.Width <= 0 || r.Height <= 0)
				return;
			Appearance a = p.Appearance;
			if (a != null && !a.BackColor.IsEmpty)
			{
				Color c2 = a.BackColor2.IsEmpty ? a.BackColor : a.BackColor2;
				float angle = a.BackGradientStyle == GradientStyle.BackwardDiagonal ? 135f : 90f;
				using (LinearGradientBrush b = new LinearGradientBrush(r, a.BackColor, c2, angle))
					g.FillRectangle(b, r);
			}
			if (BorderStylePanel != UIElementBorderStyle.None)
				ControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			TextRenderer.DrawText(g, p.Text, PanelFont(p), Rectangle.Inflate(r, -3, 0), ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		}
	}
}

namespace Infragistics.Win.Misc
{
	/// <summary>A label whose Appearance sets its text alignment; HotTracking underlines it under the mouse.</summary>
	public class UltraLabel : Label
	{
		private readonly Appearance appearance = new Appearance();

		public UltraLabel()
		{
			appearance.Changed += delegate
			{
				int h = appearance.TextHAlign == HAlign.Center ? 1 : appearance.TextHAlign == HAlign.Right ? 2 : 0;
				int v = appearance.TextVAlign == VAlign.Middle ? 1 : appearance.TextVAlign == VAlign.Bottom ? 2 : 0;
				TextAlign = (ContentAlignment)(1 << (h + 4 * v));
				if (!appearance.BackColor.IsEmpty)
					BackColor = appearance.BackColor;
			};
		}

		public Appearance Appearance { get { return appearance; } }
		public bool HotTracking { get; set; }

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (HotTracking)
				Font = new Font(Font, Font.Style | FontStyle.Underline);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (HotTracking)
				Font = new Font(Font, Font.Style & ~FontStyle.Underline);
		}
	}
}
