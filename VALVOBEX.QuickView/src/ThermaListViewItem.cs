using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;

namespace VALVOBEX.QuickView
{
    /// <summary>
    /// Provides a specialized ListViewItem wrapper that will render itself in
    /// thumbnail mode and store information about a particular Therma image.
    /// </summary>
    public class ThermaListViewItem : ListViewItem
    {
        private const string ELLIPSIS = "...";
        public Bitmap thumbnailImage;
        private string fileName = null;
        private DateTime lastWrite;
        private long size;
        private int originalWidth;
        private int originalHeight;
        private string cameraModel;
        private string imageDescription = null;
        private bool isIrImage = false;
        /// <summary>
        /// Both placeholder bitmaps are static, so every item shares them; they are built once from
        /// the first list view's image list and never disposed here.
        /// </summary>
        private static Bitmap invalidImage = null;
        private static Bitmap waitImage = null;
        /// <summary>
        /// Shared by all items; the thumbnail layout reserves two lines of this font's height for
        /// the name and date text.
        /// </summary>
        private static Font font = new Font("Arial", 8);
        private static Pen penSelected = new Pen(Color.Blue, 2);
        private static Pen penNormal = new Pen(Color.DarkGray, 2);
        private DateTime creationDate;

        /// <summary>
        /// Items start in WAIT so the wait image is drawn until thumbnailImage is set;
        /// DrawThumbnail reads thumbnailImage only when this is NORMAL.
        /// </summary>
        public ThumbnailType thumbType = ThumbnailType.WAIT;

        /// <summary>
        /// Creates a new item that is to be included in a ThermaListView control.
        /// </summary>
        /// <param name="fi">A FileInfo class that contains file information.</param>
        /// <param name="listview">The ThermaListView control that the information pertains to.</param>
        public ThermaListViewItem(FileInfo fi, ThermaListView listview)
        {
            if (fi == null)
            {
                throw new ArgumentNullException();
            }
            fileName = fi.FullName;
            // FileDate is the last write time; sorting by date and the printed date both use it.
            lastWrite = fi.LastWriteTimeUtc.ToLocalTime();
            size = fi.Length;
            isIrImage = false;
            cameraModel = string.Empty;
            // Images[1] is the wait placeholder and Images[0] the invalid one; any failure here is
            // swallowed, leaving the statics null so a later draw of WAIT or INVALID fails inside
            // DrawThumbnail's catch.
            try
            {
                if (waitImage == null)
                {
                    waitImage = new Bitmap(listview.ImageListThumbs.Images[1]);
                }
                if (invalidImage == null)
                {
                    invalidImage = new Bitmap(listview.ImageListThumbs.Images[0]);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets and sets the full filename path for the image as a string.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        /// <summary>
        /// Gets and sets the file creation/modification date that is returned as a DateTime instance.
        /// </summary>
        public DateTime FileDate
        {
            get
            {
                return lastWrite;
            }
            set
            {
                lastWrite = value;
            }
        }

        /// <summary>
        /// Gets and sets the creation date for the image that is returned as a DateTime instance.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                return creationDate;
            }
            set
            {
                creationDate = value;
            }
        }

        /// <summary>
        /// Gets the file size stored as a 64-bit integer.
        /// </summary>
        public long FileSize
        {
            get
            {
                return size;
            }
        }

        /// <summary>
        /// Gets the width of the original Therma image as a integer value
        /// </summary>
        public int Width
        {
            get
            {
                return originalWidth;
            }
        }

        /// <summary>
        /// Gets the height of the original Therma image as an integer value
        /// </summary>
        public int Height
        {
            get
            {
                return originalHeight;
            }
        }

        /// <summary>
        /// Gets and sets the width of the original image as an integer
        /// </summary>
        public int ImageWidth
        {
            get
            {
                return originalWidth;
            }
            set
            {
                originalWidth = value;
            }
        }

        /// <summary>
        /// Gets and sets the height of the original image as an integer
        /// </summary>
        public int ImageHeight
        {
            get
            {
                return originalHeight;
            }
            set
            {
                originalHeight = value;
            }
        }

        /// <summary>
        /// Gets and sets the camera model as a string
        /// </summary>
        public string CameraModel
        {
            get
            {
                return cameraModel;
            }
            set
            {
                cameraModel = value;
            }
        }

        /// <summary>
        /// Gets and sets the Image description as a string
        /// </summary>
        public string ImageDescription
        {
            get
            {
                return imageDescription;
            }
            set
            {
                imageDescription = value;
            }
        }

        /// <summary>
        /// Gets and sets if the image is an IR image as a Boolean
        /// </summary>
        public bool IsIrImage
        {
            get
            {
                return isIrImage;
            }
            set
            {
                isIrImage = value;
            }
        }

        /// <summary>
        /// Invoked by ThermaListView when a folder is renamed to rename each ThermaListViewItems
        /// path.
        /// </summary>
        /// <param name="newPath">The newPath folder name.</param>
        public void FolderRenamed(string newPath)
        {
            // Adds a trailing separator so the join below gives "dir\name" rather than "dirname";
            // only the file name is kept from the old path.
            if (!newPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                newPath = newPath + Path.DirectorySeparatorChar;
            }
            fileName = newPath + Path.GetFileName(fileName);
        }

        /// <summary>
        /// Draws the thumbnail image represented by this item along with the image's filename.
        /// </summary>
        /// <param name="g">The Graphics context in which to draw the item.</param>
        /// <param name="bounds">The bounding rectange in which to draw the item within.</param>
        /// <param name="drawText">Determines whether text will be shown alongside of the image</param>
        public void DrawThumbnail(Graphics g, Rectangle bounds, bool drawText)
        {
            if (g == null)
            {
                throw new ArgumentNullException();
            }
            try
            {
                // Shrinks by 1 pixel on each side so the 2-pixel border pen stays inside the item
                // cell.
                bounds.Inflate(-1, -1);
                if (Selected)
                {
                    g.FillRectangle(Brushes.DarkGray, bounds);
                    g.DrawRectangle(penSelected, bounds);
                }
                else
                {
                    g.DrawRectangle(penNormal, bounds);
                }
                // A further 2 pixels inward clears the border before the image and text positions
                // are worked out.
                bounds.Inflate(-2, -2);
                // The image area is inset 4 pixels left and top and loses 8 in width and 12 in
                // height; for a 120x120 cell after both insets (114x114) this gives 106x102.
                Rectangle imageBounds = new Rectangle(
                    bounds.Left + 4,
                    bounds.Top + 4,
                    bounds.Width - 8,
                    bounds.Height - 12);
                if (drawText)
                {
                    // Reserves two text lines, name and date, under the image; with drawText false
                    // the image takes the full height.
                    imageBounds.Height -= 2 * font.Height;
                }

                if (thumbType == ThumbnailType.NORMAL)
                {							// Calculate scaling to keep aspect ratio
                    // Aspect fit: when the image is wider than the area relative to its height,
                    // width is the limit, otherwise height is; e.g. a 320x240 thumbnail (1.33) in
                    // a 106x70 area (1.51) takes height 70 and width 93.
                    float ratio = (float)thumbnailImage.Width / (float)thumbnailImage.Height;
                    float boundsRatio = (float)imageBounds.Width / (float)imageBounds.Height;
                    Rectangle drawingBounds = new Rectangle(0, 0, 0, 0);

                    if (ratio >= boundsRatio)
                    {
                        // Capping at originalWidth or originalHeight keeps small images from being
                        // scaled up beyond their original size.
                        drawingBounds.Width = Math.Min(imageBounds.Width, originalWidth);
                        drawingBounds.Height = (int)Math.Round(drawingBounds.Width / ratio);
                    }
                    else
                    {
                        drawingBounds.Height = Math.Min(imageBounds.Height, originalHeight);
                        drawingBounds.Width = (int)Math.Round(drawingBounds.Height * ratio);
                    }

                    // Centres the scaled image in the image area; the integer halving can leave it
                    // one pixel off centre.
                    drawingBounds.X = imageBounds.X + (imageBounds.Width - drawingBounds.Width) / 2;
                    drawingBounds.Y = imageBounds.Y + (imageBounds.Height - drawingBounds.Height) / 2;

                    g.DrawImage(thumbnailImage, drawingBounds);


                }
                else if (thumbType == ThumbnailType.INVALID)
                {
                    g.DrawImage(invalidImage, imageBounds);
                }
                else if (thumbType == ThumbnailType.WAIT)
                {
                    g.DrawImage(waitImage, imageBounds);
                }

                if (drawText)
                {
                    if (Selected)
                    {
                        g.DrawString(
                            GetDrawString(g, Path.GetFileName(fileName), font, imageBounds.Width),
                            font,
                            Brushes.White,
                            bounds.Left + 4,
                            bounds.Bottom - 2 * font.Height - 4);

                        g.DrawString(
                            lastWrite.ToString(),
                            font,
                            Brushes.White,
                            bounds.Left + 4,
                            bounds.Bottom - font.Height - 2);
                    }
                    else
                    {
                        g.DrawString(
                            GetDrawString(g, Path.GetFileName(fileName), font, imageBounds.Width),
                            font,
                            Brushes.Black,
                            bounds.Left + 4,
                            bounds.Bottom - 2 * font.Height - 4);

                        g.DrawString(
                            lastWrite.ToString(),
                            font,
                            Brushes.Black,
                            bounds.Left + 4,
                            bounds.Bottom - font.Height - 2);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the drawn string
        /// </summary>
        /// <param name="g">Grphics tool</param>
        /// <param name="stringDraw">String to draw</param>
        /// <param name="font">Font to be used</param>
        /// <param name="maxWidth">Max size to itate if more then MAXWIDTH</param>
        /// <returns>The drawn string with an ELLIPSE if more then MAXWIDTH</returns>
        public string GetDrawString(Graphics g, string stringDraw, Font font, int maxWidth)
        {
            // Strings that already fit are returned unchanged; otherwise the last three characters
            // give way to the ellipsis, so the length stays the same on the first try.
            if (g.MeasureString(stringDraw, font).Width <= maxWidth)
            {
                return stringDraw;
            }
            // A string under three characters long that does not fit makes Substring throw here.
            stringDraw = stringDraw.Substring(0, stringDraw.Length - 3);
            stringDraw = stringDraw + ELLIPSIS;

            while (true)
            {
                if (g.MeasureString(stringDraw, font).Width <= maxWidth)
                {
                    break;
                }
                // Stops once the text is down to a few characters, so the result can still be
                // wider than maxWidth rather than loop forever.
                if (stringDraw.Length < 4)
                {
                    break;
                }
                // Each pass removes the old ellipsis plus one more character and adds a new
                // ellipsis, so the text shrinks by one visible character per measurement.
                stringDraw = stringDraw.Substring(0, stringDraw.Length - (4));
                stringDraw = stringDraw + ELLIPSIS;
            }
            return stringDraw;
        }

        /// <summary>
        /// The PrintImage draws the image (or the 
        /// thumbnail image if the image is a jpg file),
        /// the analysis, and the text comments.
        /// It will also print any images described if the
        /// image is an IR image.
        /// </summary>
        /// <param name="e">Print arguments</param>
        /// <param name="bPreview">bool true if the draw is from a print preview window</param>
        public void PrintImage(PrintPageEventArgs e, bool bPreview)
        {
            if (e == null)
            {
                throw new ArgumentNullException();
            }

            Graphics g = e.Graphics;
            const float MARGIN = 25F;
            float leftMargin = 0F;
            float topMargin = 0F;
            float printableWidth = 0F;
            float printableHeight = 0F;
            // Caps the printed image height, in page units, so room is left below it for the
            // tables.
            const int MAXHEIGHT = 421;

            // A preview graphics has its origin at the page corner, so margin bounds apply
            // unchanged; a printer graphics has its origin at the printable area, so the hard
            // margin, taken as half the page-minus-visible difference, is subtracted.
            if (bPreview) //graphics come from print preview control
            {
                leftMargin = e.MarginBounds.Left;
                topMargin = e.MarginBounds.Top;
                printableWidth = e.MarginBounds.Width;
                printableHeight = e.MarginBounds.Height;
            }
            else if (e.PageBounds.Width < e.PageBounds.Height) //graphics come from printdocument
            {
                leftMargin = e.MarginBounds.Left - (e.PageBounds.Width - g.VisibleClipBounds.Width) / 2F;
                topMargin = e.MarginBounds.Top - (e.PageBounds.Height - g.VisibleClipBounds.Height) / 2F;
                printableWidth = e.MarginBounds.Width;
                printableHeight = e.MarginBounds.Height;
            }
            else
            {
                leftMargin = e.MarginBounds.Left - (e.PageBounds.Width - g.VisibleClipBounds.Width) / 2F;
                topMargin = e.MarginBounds.Top - (e.PageBounds.Height - g.VisibleClipBounds.Height) / 2F;
                printableWidth = e.MarginBounds.Width;
                printableHeight = e.MarginBounds.Height;
            }



            //draw rectangle arround printable area
            Pen p = new Pen(Color.Black);
            g.DrawRectangle(p, leftMargin, topMargin, printableWidth, printableHeight);
            p.Dispose();

            //print the file name
            Font printFont;
            Font printBold;

            try
            {
                // Printable widths of 650 and over use 14 point; narrower pages scale the font as
                // width/46, so 600 gives 13 point (integer division on the first try).
                if (printableWidth >= 650F)
                {
                    printFont = new Font("Arial", 14);
                    printBold = new Font("Arial", 14, FontStyle.Bold);
                }
                else
                {
                    printFont = new System.Drawing.Font("Arial", (float)((int)printableWidth / 46));
                    printBold = new System.Drawing.Font("Arial", (float)((int)printableWidth / 46), FontStyle.Bold);
                }
            }
            catch
            {
                if (printableWidth >= 650F)
                {
                    printFont = new System.Drawing.Font("SansSerif", 14);
                    printBold = new System.Drawing.Font("SansSerif", 14, FontStyle.Bold);
                }
                else
                {
                    printFont = new System.Drawing.Font("SansSerif", (printableWidth / 46));
                    printBold = new System.Drawing.Font("SansSerif", (printableWidth / 46), FontStyle.Bold);
                }
            }

            float fontHeight = printFont.GetHeight(g);
            float imageBoundsWidth = 0F;
            float imageLeftmargin = leftMargin + MARGIN;
            float imageTopMargin = topMargin + MARGIN;

            // The square image box is as wide as the page minus margins in portrait, and 75% of
            // the printable height in landscape; text starts 75% of that width below the image
            // top.
            if (printableWidth < printableHeight)
            {
                imageBoundsWidth = printableWidth - MARGIN * 2;
                imageTopMargin = imageTopMargin + imageBoundsWidth * 75 / 100;
            }
            else
            {
                imageBoundsWidth = printableHeight * 75 / 100;
                imageTopMargin = imageTopMargin + imageBoundsWidth * 75 / 100;
            }

            Rectangle boundsImage = new Rectangle((int)(leftMargin + MARGIN), (int)(topMargin + MARGIN),
                (int)imageBoundsWidth, (int)imageBoundsWidth);


            Bitmap image = null;
            try
            {
                if (isIrImage)
                {
                    bool paletteChanged = ValidatePalette();
                    ((ThermaListView)this.ListView).ThumbnailIRImage.OpenImage(fileName);
                    image = ((ThermaListView)this.ListView).ThumbnailIRImage.GetBitmap(7, 3);
                    if (paletteChanged)
                    {
                        ((ThermaListView)this.ListView).ThumbnailIRImage.ChangePalette();
                    }
                }
                else
                {
                    image = new Bitmap(fileName);
                }
            }
            catch
            {
                // Any load failure prints the shared invalid placeholder instead; it is never
                // disposed at the end because it is static.
                image = invalidImage;
            }
            int boundsWidth = boundsImage.Width;
            // True when the image is wider than the square box; height then follows width and is
            // capped at MAXHEIGHT, with width shrunk to match and the image centred horizontally.
            if (boundsImage.Height * image.Width > boundsImage.Width * image.Height)
            {
                // Integer arithmetic, e.g. a 500-unit box and a 320x240 image give height
                // 500*240/320 = 375.
                boundsImage.Height = boundsImage.Width * image.Height / image.Width;
                if (boundsImage.Height > MAXHEIGHT)
                {
                    boundsImage.Height = MAXHEIGHT;
                    boundsImage.Width = boundsImage.Height * image.Width / image.Height;
                    boundsImage.X += (boundsWidth - boundsImage.Width) / 2;
                }
            }
            else
            {
                // Tall or square images are limited to MAXHEIGHT first, and width is then taken
                // from that height, keeping the aspect ratio.
                if (boundsImage.Height > MAXHEIGHT)
                {
                    boundsImage.Height = MAXHEIGHT;
                }
                boundsImage.Width = boundsImage.Height * image.Width / image.Height;
                boundsImage.X += (boundsWidth - boundsImage.Width) / 2;
            }

            g.DrawImage(image, boundsImage);		//draw image

            float documentTop = imageTopMargin;
            float tempDocTop = 0F;

            if (imageDescription != null && imageDescription != String.Empty)
            {
                tempDocTop = PrintImageDescription(g, imageLeftmargin, imageTopMargin, printFont, imageDescription);
                if (tempDocTop > 0F)	// image description was drawn, so set the new top.
                {
                    documentTop = tempDocTop + fontHeight;
                }
                // The overflow test compares against the bottom of the printable area; after a
                // break, printing goes on at the image top on the new page.
                if (documentTop > (topMargin + printableHeight))
                {
                    PageBreak(g, leftMargin, topMargin, printableWidth, printableHeight);
                    documentTop = boundsImage.Top;
                }

            }
            // PrintAnalysis returns 0 when nothing was drawn, so the section's top position is
            // kept unchanged then.
            tempDocTop = PrintAnalysis(g, imageLeftmargin, documentTop, printFont, printBold);
            if (tempDocTop > 0F)	// there was some data that was drawn, so set the new top.
            {
                documentTop = tempDocTop + fontHeight;
            }
            if (documentTop > (topMargin + printableHeight))
            {
                PageBreak(g, leftMargin, topMargin, printableWidth, printableHeight);
                documentTop = boundsImage.Top;
            }

            tempDocTop = PrintTextComments(g, imageLeftmargin, documentTop, printFont, printBold);
            if (tempDocTop > 0F)	//data comments where draw, so set the new top
            {
                documentTop = tempDocTop + fontHeight;
            }
            if (documentTop > (topMargin + printableHeight))
            {
                PageBreak(g, leftMargin, topMargin, printableWidth, printableHeight);
                documentTop = boundsImage.Top;
            }

            PrintFileInfo(g, imageLeftmargin, documentTop, printFont, printBold);
            printBold.Dispose();
            printBold = null;
            printFont.Dispose();
            printFont = null;
            if (image != invalidImage)
            {
                image.Dispose();
            }
            image = null;
        }

        /// <summary>
        /// PrintImageDescription will print the description 
        /// for an image created from an VALVOBEX camera.
        /// It is called from PrintImage
        /// </summary>
        /// <param name="g">Graphics class from printdocument</param>
        /// <param name="xPos">float leftmargin</param>
        /// <param name="yPos">float topmargin</param>
        /// <param name="printFont">Font to be used</param>
        /// <param name="strDescription">String description</param>
        protected float PrintImageDescription(Graphics g, float xPos, float yPos, Font printFont, string strDescription)
        {
            // A single-cell table whose width is set from the description text itself.
            ThermaTable table = new ThermaTable(g, 1, 1, xPos, yPos);
            table.SetColumnFont(0, printFont);
            table.SetColumnWidth(0, strDescription);

            table.PrintTextInCell(strDescription, 0, 0);
            return table.Height + table.Top;
        }

        /// <summary>
        /// PrintAnalysis will print the anylysis data 
        /// for an image created from an VALVOBEX camera.
        /// It is called from PrintImage
        /// </summary>
        /// <param name="g">Graphics class from printdocument</param>
        /// <param name="xPos">float leftmargin</param>
        /// <param name="yPos">float topmargin</param>
        /// <param name="printFont">Normal print</param>
        /// <param name="headerFont">bold header print</param>
        protected float PrintAnalysis(Graphics g, float xPos, float yPos, Font printFont, Font headerFont)
        {
            string strMin = ThermaResources.GetResourceString("min");
            string strMax = ThermaResources.GetResourceString("max");
            string strAvg = ThermaResources.GetResourceString("average");
            float currentYLocation = 0.0F;
            // Delta rows go in a separate two-column table under the main one; the main table's
            // row count adds areas, lines, spots and isotherms.
            int absCount = ((ThermaListView)this.ListView).ThumbnailIRImage.Analysis.CountDeltas();
            int tableRowCount = ((ThermaListView)this.ListView).ThumbnailIRImage.Analysis.CountAreas();
            tableRowCount += ((ThermaListView)this.ListView).ThumbnailIRImage.Analysis.CountLines();
            tableRowCount += ((ThermaListView)this.ListView).ThumbnailIRImage.Analysis.CountSpots();
            tableRowCount += ((ThermaListView)this.ListView).ThumbnailIRImage.Analysis.CountIsos();
            if (tableRowCount > 0 || absCount > 0)
            {
                if (isIrImage)
                {
                    ThermaTable table = new ThermaTable(g, tableRowCount, 4, xPos, yPos);
                    int rowCount = 0;
                    int absRowCount = 0;
                    table.SetColumnFont(0, headerFont);
                    table.SetColumnFont(1, printFont);
                    table.SetColumnFont(2, printFont);
                    table.SetColumnFont(3, printFont);

                    AnalyzeSymbol longestLabel = null;
                    AnalyzeSymbol longestValue = null;
                    int labelCount = 0;
                    int valueCount = 0;
                    AnalyzeSymbol absLabel = null;
                    AnalyzeSymbol absValue = null;
                    int absLabelCount = 0;
                    int absValueCount = 0;
                    // First pass finds the longest label and value of each table so column widths
                    // are fixed before any cell is printed.
                    foreach (AnalyzeSymbol symbol in ((ThermaListView)this.ListView).ThumbnailIRImage.Analysis)
                    {
                        if (symbol.Type != (int)IRImage.VALVOBEX_Analysis.DeltaTempLabel)
                        {
                            if (labelCount < symbol.Label.Length)
                            {
                                labelCount = symbol.Label.Length;
                                longestLabel = symbol;
                            }
                            if (valueCount < symbol.MaxTempAsString.Length)
                            {
                                valueCount = symbol.MaxTempAsString.Length;
                                longestValue = symbol;
                            }
                        }
                        else
                        {
                            if (absLabelCount < symbol.Label.Length)
                            {
                                absLabelCount = symbol.Label.Length;
                                absLabel = symbol;
                            }
                            if (absValueCount < symbol.TempAsString.Length)
                            {
                                absValueCount = symbol.TempAsString.Length;
                                absValue = symbol;
                            }
                        }
                    }

                    if (longestLabel != null)
                    {
                        table.SetColumnWidth(0, longestLabel.Label);
                    }


                    if (longestValue != null)
                    {
                        // Widths of the three value columns use the "average" prefix plus the
                        // longest max value, so the min, max and average cells share one width.
                        string value = strAvg + " ";
                        value += longestValue.MaxTempAsString;
                        table.SetColumnWidth(1, value);
                        table.SetColumnWidth(2, value);
                        table.SetColumnWidth(3, value);
                    }

                    // creating table
                    foreach (AnalyzeSymbol symbol in ((ThermaListView)this.ListView).ThumbnailIRImage.Analysis)
                    {
                        switch (symbol.Type)
                        {
                            case (int)IRImage.VALVOBEX_Analysis.SpotLabel:

                                // Build string with temp string
                                table.PrintTextInCell(symbol.Label, rowCount, 0);
                                table.PrintTextInCell(symbol.TempAsString, rowCount, 1);
                                rowCount++;
                                break;
                            case (int)IRImage.VALVOBEX_Analysis.AreaLabel:
                            case (int)IRImage.VALVOBEX_Analysis.ImageLabel:
                            case (int)IRImage.VALVOBEX_Analysis.LineLabel:

                                // Build string with min, max, avg temp strings
                                table.PrintTextInCell(symbol.Label, rowCount, 0);
                                string strTemp = strMin + " " + symbol.MinTempAsString;
                                table.PrintTextInCell(strTemp, rowCount, 1);
                                strTemp = strMax + " " + symbol.MaxTempAsString;
                                table.PrintTextInCell(strTemp, rowCount, 2);
                                strTemp = strAvg + " " + symbol.AvgTempAsString;
                                table.PrintTextInCell(strTemp, rowCount, 3);
                                rowCount++;
                                break;
                            case (int)IRImage.VALVOBEX_Analysis.DiffAreaLabel:
                            case (int)IRImage.VALVOBEX_Analysis.DiffLineLabel:

                                // Build string with Min, max temp strings
                                table.PrintTextInCell(symbol.Label, rowCount, 0);
                                string strDiffTemp = strMin + " " + symbol.MinTempAsString;
                                table.PrintTextInCell(strDiffTemp, rowCount, 1);
                                strDiffTemp = strMax + " " + symbol.MaxTempAsString;
                                table.PrintTextInCell(strDiffTemp, rowCount, 2);
                                rowCount++;
                                break;

                            case (int)IRImage.VALVOBEX_Analysis.IsoThermLabel:
                                // Build string with iso name and min, max temp strings
                                table.PrintTextInCell(symbol.Label, rowCount, 0);

                                // An ABOVE isotherm shows its min temperature; BELOW and
                                // ABOVEBELOW show the max; INRANGE shows both in two columns.
                                if (symbol.IsoType == (int)IRImage.VALVOBEX_IsoType.ABOVE)
                                {
                                    table.PrintTextInCell(symbol.MinTempAsString, rowCount, 1);
                                }
                                else if (symbol.IsoType == (int)IRImage.VALVOBEX_IsoType.BELOW ||
                                    symbol.IsoType == (int)IRImage.VALVOBEX_IsoType.ABOVEBELOW)
                                {
                                    table.PrintTextInCell(symbol.MaxTempAsString, rowCount, 1);
                                }
                                else if (symbol.IsoType == (int)IRImage.VALVOBEX_IsoType.INRANGE)
                                {
                                    string strIso = strMin + " " + symbol.MinTempAsString;
                                    table.PrintTextInCell(strIso, rowCount, 1);
                                    strIso = strMax + " " + symbol.MaxTempAsString;
                                    table.PrintTextInCell(strIso, rowCount, 2);
                                }
                                rowCount++;
                                break;
                        }
                    }

                    // The delta table is placed 10 units below the main table.
                    ThermaTable absTable = new ThermaTable(g, absCount, 2, xPos, table.Height + table.Top + 10);
                    absTable.SetColumnFont(0, headerFont);
                    absTable.SetColumnFont(1, printFont);

                    if (absLabel != null)
                    {
                        absTable.SetColumnWidth(0, absLabel.Label);
                    }
                    if (absValue != null)
                    {
                        absTable.SetColumnWidth(1, absValue.TempAsString);
                    }

                    foreach (AnalyzeSymbol symbol in ((ThermaListView)this.ListView).ThumbnailIRImage.Analysis)
                    {
                        switch (symbol.Type)
                        {
                            case (int)IRImage.VALVOBEX_Analysis.DeltaTempLabel:
                                absTable.PrintTextInCell(symbol.Label, absRowCount, 0);
                                absTable.PrintTextInCell(symbol.TempAsString, absRowCount, 1);
                                absRowCount++;
                                break;
                        }
                    }
                    // The returned bottom is the delta table's when there are deltas, otherwise
                    // the main table's.
                    if (absCount > 0)
                    {
                        currentYLocation = absTable.Height + absTable.Top;
                    }
                    else
                    {
                        currentYLocation = table.Height + table.Top;
                    }
                }
            }
            return currentYLocation;
        }

        /// <summary>
        /// PrintTextComments will print the text comments 
        /// for an image created from an VALVOBEX camera.
        /// It is called from PrintImage
        /// </summary>
        /// <param name="g">Graphics class from printdocument</param>
        /// <param name="xPos">float leftmargin</param>
        /// <param name="yPos">float topmargin</param>
        /// <param name="printFont">Font used</param>
        /// <param name="headerFont">Font used</param>
        protected float PrintTextComments(Graphics g, float xPos, float yPos, Font printFont, Font headerFont)
        {
            float printHeight = 0F;
            int tableRowCount = ((ThermaListView)this.ListView).ThumbnailIRImage.TextComments.Count;
            // Comments are printed only for IR images, even if the shared IR image object still
            // holds comments.
            if (tableRowCount > 0 && isIrImage)
            {
                ThermaTable table = new ThermaTable(g, tableRowCount, 2, xPos, yPos);
                int rowCount = 0;
                table.SetColumnFont(0, headerFont);
                table.SetColumnFont(1, printFont);

                //Create table with longest label
                int labelCount = 0;
                TextComment longestLabel = null;
                foreach (TextComment comment in ((ThermaListView)this.ListView).ThumbnailIRImage.TextComments)
                {
                    if (labelCount < comment.TextcommentLabel.Length)
                    {
                        labelCount = comment.TextcommentLabel.Length;
                        longestLabel = comment;
                    }
                }

                if (longestLabel != null)
                {
                    table.SetColumnWidth(0, longestLabel.TextcommentLabel);
                }

                // create text comments table
                foreach (TextComment comment in ((ThermaListView)this.ListView).ThumbnailIRImage.TextComments)
                {
                    table.PrintTextInCell(comment.TextcommentLabel, rowCount, 0);
                    table.PrintTextInCell(comment.TextcommentValue, rowCount, 1);
                    rowCount++;
                }
                printHeight = table.Height + table.Top;
            }
            return printHeight;
        }

        /// <summary>
        /// PrintFileInfo will print the file name and date 
        /// of the image.
        /// It is called from PrintImage
        /// </summary>
        /// <param name="g">Graphics class from printdocument</param>
        /// <param name="xPos">float left</param>
        /// <param name="yPos">float top</param>
        /// <param name="printFont">Font to be used</param>
        /// <param name="headerFont">Font to be used</param>
        protected float PrintFileInfo(Graphics g, float xPos, float yPos, Font printFont, Font headerFont)
        {
            string strFileName = ThermaResources.GetResourceString("fileName");
            string strDate = ThermaResources.GetResourceString("date");
            ThermaTable table = new ThermaTable(g, 2, 2, xPos, yPos);
            table.SetColumnFont(0, headerFont);
            table.SetColumnFont(1, printFont);
            table.SetColumnWidth(0, strFileName);
            table.PrintTextInCell(strFileName, 0, 0);
            table.PrintTextInCell(Path.GetFileName(fileName), 0, 1);
            table.PrintTextInCell(strDate, 1, 0);

            // due to the quickview saving image modifying the created datetime,
            // use the modified date if image is ir.
            if (isIrImage || creationDate.Ticks == 0)
            {
                table.PrintTextInCell(lastWrite.ToString(), 1, 1);
            }
            else
            {
                table.PrintTextInCell(creationDate.ToString(), 1, 1);
            }
            return table.Height + table.Top;
        }

        /// <summary>
        /// PrintTextString will draw a string into a GDI+ device context wrapping 
        /// the text at the end of a line.
        /// </summary>
        /// <param name="g">Graphics object to use.</param>
        /// <param name="printFont">Font to use.</param>
        /// <param name="name">name of the string.</param>
        /// <param name="text">Text to print.</param>
        /// <param name="printArea">Area to print text in.</param>
        protected void PrintTextString(Graphics g, Font printFont, string name,
            string text, ref RectangleF printArea)
        {
            float left = printArea.Left;
            float right = printArea.Right;
            float top = printArea.Top;
            float bottom = printArea.Bottom;
            float fontHeight = printFont.GetHeight(g);
            float xPos = left;
            // The first line sits one font height below the area top, as DrawString places text
            // from its top edge.
            float yPos = top + fontHeight;

            float spaceWidth = 0F;
            float nameWidth = 0F;
            // A non-empty name is drawn first and the text is indented past it by its width plus
            // one space.
            if (name != String.Empty)
            {
                nameWidth = g.MeasureString(name, printFont).Width;
                spaceWidth = g.MeasureString(" ", printFont).Width;
            }

            // Returns without drawing anything when even the name does not fit the area.
            if (!printArea.Contains(xPos + nameWidth, yPos))
            {
                return;
            }

            //print name at start of area.
            g.DrawString(name, printFont, Brushes.Black, new PointF(xPos, yPos));
            left = left + nameWidth + spaceWidth;	//move away from name.
            xPos = left;

            // Split the incoming string on whitespace.
            string[] words = text.Split(" \r\t\n\0".ToCharArray());
            float width;
            foreach (string word in words)
            {
                width = g.MeasureString(word, printFont).Width;
                if (width == 0) continue;

                if (xPos + width > right)
                    // Move to the start of the next line if word wrapping.
                {
                    xPos = left;
                    yPos = yPos + fontHeight;

                    // Yield if we have passed the bottom of the block. 
                    if (yPos > bottom)
                        break;
                }
                // Draw the word and advance the x-position for the next word.
                g.DrawString(word, printFont, Brushes.Black, new PointF(xPos, yPos));
                xPos = xPos + width + g.MeasureString(" ", printFont).Width;
            }
            // On return printArea starts at the last line drawn, so a following call continues
            // from there.
            printArea.Y = yPos;
            printArea.Height = bottom - yPos;
        }

        /// <summary>
        /// Validate the Iron palette is active at init. if not, activate it. 
        /// </summary>
        private bool ValidatePalette()
        {
            bool bPaletteChange = false;
            string strPaletteFile;
            // Only files ending in ".img" with no palette loaded are switched to Iron.pal from the
            // palette folder.
            if (fileName.EndsWith(".img"))
            {
                if (((ThermaListView)this.ListView).ThumbnailIRImage.Palette == null || 
                    ((ThermaListView)this.ListView).ThumbnailIRImage.Palette.Length == 0)
                {
                    strPaletteFile = ThermaRegistry.GetPalettePath();
                    strPaletteFile += "\\Iron.pal";
                    ((ThermaListView)this.ListView).ThumbnailIRImage.ChangePalette(strPaletteFile);
                    bPaletteChange = true;
                }
            }
            return bPaletteChange;
        }

        /// <summary>
        /// start new page.
        /// </summary>
        private void PageBreak(Graphics g, float leftMargin, float topMargin, float printableWidth, float printableHeight)
        {
            // Ends the current printer page and starts a new one through the device context, then
            // redraws the page frame on it.
            IntPtr hDC = g.GetHdc();
            ThermaListView.EndPage(hDC);
            ThermaListView.StartPage(hDC);
            g.ReleaseHdc(hDC);
            Pen p = new Pen(Color.Black);
            g.DrawRectangle(p, leftMargin, topMargin, printableWidth, printableHeight);
            p.Dispose();
            p = null;
            return;
        }
    }
}
