/*
 * Shows, in three labels, the description, analysis lines and text comments of the first selected
 * list item, taking them from the IR image when that item is an IR image and from the item's own
 * description otherwise. Setting IRImage or ListViewImages moves the handlers from the old object
 * to the new one. Each event (new image, analysis updated, image saved, selection changed) goes
 * through Changed to UpdateResults, which rebuilds all three texts. LoadResourceStrings should run
 * before analysis lines are built, because GetAnalysisText joins the min, max and average words it
 * stores; until then those words are null and concatenate as empty text.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// The panel below the images: description, analysis values and text comments of the selected
	/// image. It follows the IR image (new image, analysis updated, saved) and the list selection.
	/// </summary>
	public class ThermaResultPanel : Panel
	{
		public UltraLabel labelDescriptionValue;
		public UltraLabel labelAnalysisValues;
		public UltraLabel labelTextCommentsValues;
		public Panel panelTextComments;
		public Panel panelAnalysis;
		public GroupBox groupboxHeader;
		public Label labelDescription;
		public Label labelAnalysis;
		public Label labelTextComments;

		private ThermaIRImage irImage = null;
		private ThermaListView listViewImages = null;
		private string strMin, strMax, strAvg;

		public ThermaIRImage IRImage
		{
			get
			{
				return irImage;
			}
			set
			{
				// Handlers are removed from the previous image before the new one is stored, so a
				// replaced image no longer calls Changed. Assigning the same image again still
				// leaves a single subscription, because the removal runs before the addition.
				if (irImage != null)
				{
					irImage.NewImage -= new NewIRImageEventHandler(Changed);
					irImage.AnalysisUpdated -= new AnalysisUpdatedEventHandler(Changed);
					irImage.ImageSaved -= new ImageSavedEventHandler(Changed);
				}
				irImage = value;
				if (irImage != null)
				{
					irImage.NewImage += new NewIRImageEventHandler(Changed);
					irImage.AnalysisUpdated += new AnalysisUpdatedEventHandler(Changed);
					irImage.ImageSaved += new ImageSavedEventHandler(Changed);
				}
			}
		}

		public ThermaVisualImage VisualImage { get; set; }

		public ThermaListView ListViewImages
		{
			get
			{
				return listViewImages;
			}
			set
			{
				if (listViewImages != null)
					listViewImages.SelectedIndexChanged -= new EventHandler(Changed);
				listViewImages = value;
				if (listViewImages != null)
					listViewImages.SelectedIndexChanged += new EventHandler(Changed);
			}
		}

		public void LoadResourceStrings()
		{
			strMin = ThermaResources.GetResourceString("min");
			strMax = ThermaResources.GetResourceString("max");
			strAvg = ThermaResources.GetResourceString("average");
			UpdateResults();
		}

		/// <summary>
		/// Shows the description, analysis and text comments of the first selected image: all three
		/// for an IR image (read from the IR image), the EXIF description for another image.
		/// </summary>
		public void UpdateResults()
		{
			// The value labels are public fields assigned from outside, so until all three are set
			// the method returns without touching anything.
			if (labelDescriptionValue == null || labelAnalysisValues == null || labelTextCommentsValues == null)
				return;
			ThermaListViewItem item = null;
			if (listViewImages != null && listViewImages.SelectedItems.Count > 0)
				item = listViewImages.SelectedItems[0] as ThermaListViewItem;

			string description = string.Empty;
			StringBuilder analysis = new StringBuilder();
			StringBuilder comments = new StringBuilder();
			// For an IR item the texts come from irImage, whatever it currently holds. An IR item
			// with no irImage set falls through to the else branch and shows only its
			// ImageDescription, if it has one.
			if (item != null && item.IsIrImage && irImage != null)
			{
				description = irImage.GetImageComment();
				foreach (AnalyzeSymbol symbol in irImage.Analysis)
					analysis.Append(GetAnalysisText(symbol) + "\n");
				foreach (TextComment comment in irImage.TextComments)
					comments.Append(comment.TextcommentLabel + ": " + comment.TextcommentValue + "\n");
			}
			else if (item != null && item.ImageDescription != null)
			{
				description = item.ImageDescription;
			}

			labelDescriptionValue.Text = description;
			// Each line was appended with a trailing newline, and TrimEnd drops the last one: two
			// symbols give "A\nB\n", which is shown as "A\nB". The analysis and comment headers
			// are hidden when their text is empty.
			labelAnalysisValues.Text = analysis.ToString().TrimEnd('\n');
			labelTextCommentsValues.Text = comments.ToString().TrimEnd('\n');
			if (labelAnalysis != null)
				labelAnalysis.Visible = analysis.Length > 0;
			if (labelTextComments != null)
				labelTextComments.Visible = comments.Length > 0;
		}

		/// <summary>
		/// One line of the analysis: the label and the values its type has.
		/// </summary>
		private string GetAnalysisText(AnalyzeSymbol symbol)
		{
			// Suppose the words are min, max and average and the symbol's strings are 20.1, 30.5
			// and 25.0. An area labelled Ar1 then gives "Ar1:  min 20.1   max 30.5   average
			// 25.0", while a spot gives only its label followed by TempAsString.
			string text = symbol.Label + ":  ";
			string minMax = strMin + " " + symbol.MinTempAsString + "   " + strMax + " " + symbol.MaxTempAsString;
			switch (symbol.Type)
			{
				case (int)global::IRImage.VALVOBEX_Analysis.SpotLabel:
				case (int)global::IRImage.VALVOBEX_Analysis.DeltaTempLabel:
					text += symbol.TempAsString;
					break;
				case (int)global::IRImage.VALVOBEX_Analysis.AreaLabel:
				case (int)global::IRImage.VALVOBEX_Analysis.ImageLabel:
				case (int)global::IRImage.VALVOBEX_Analysis.LineLabel:
					text += minMax + "   " + strAvg + " " + symbol.AvgTempAsString;
					break;
				case (int)global::IRImage.VALVOBEX_Analysis.DiffAreaLabel:
				case (int)global::IRImage.VALVOBEX_Analysis.DiffLineLabel:
					text += minMax;
					break;
				// An isotherm of type ABOVE shows its minimum only, INRANGE shows both bounds, and
				// any other type shows its maximum. A symbol type that no case lists keeps just
				// the label and the colon.
				case (int)global::IRImage.VALVOBEX_Analysis.IsoThermLabel:
					if (symbol.IsoType == (int)global::IRImage.VALVOBEX_IsoType.ABOVE)
						text += symbol.MinTempAsString;
					else if (symbol.IsoType == (int)global::IRImage.VALVOBEX_IsoType.INRANGE)
						text += minMax;
					else
						text += symbol.MaxTempAsString;
					break;
			}
			return text;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The header line and the last column follow the panel's width.
			if (groupboxHeader != null)
				groupboxHeader.Width = Math.Max(0, Width - groupboxHeader.Left - 8);
			if (panelTextComments != null)
				panelTextComments.Width = Math.Max(0, Width - panelTextComments.Left - 8);
		}

		/// <summary>
		/// This single handler serves all four subscriptions, so each setter can remove it with the
		/// same delegate it added.
		/// </summary>
		private void Changed(object sender, EventArgs e)
		{
			UpdateResults();
		}
	}
}
