/*
 * Draws text into a grid of cells on a Graphics surface, placing columns side by side and breaking
 * long cell text into lines. Columns are structs kept in an ArrayList, so each method copies one
 * out, changes it and writes it back. Callers set up the table with the constructor or Initialize,
 * then call SetColumnFont per column from 0 upward, since each call places the next column. After
 * that, optional SetColumnWidth calls adjust widths, and PrintTextInCell draws row by row. The
 * shared row-line counters push later rows down by the extra lines that wrapped text adds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;

namespace VALVOBEX.QuickView
{
	public class ThermaTable
	{
		/// <summary>
		/// nWidth holds the x of the column's right edge, not its width, and becomes the next
		/// column's nXPos; nLength is the character count each wrapping segment starts from.
		/// </summary>
		private struct COLUMN
		{
			public float nXPos;
			public float nWidth;
			public int nLength;
			public int nChars;
			public int nNumOfRows;
			public Font fntText;
		}
		private int m_nNumOfRows;
		private int m_nNumOfColumns;
		private float m_nXPos = 0;
		private float m_nYPos = 0;
		/// <summary>
		/// Set by SetColumnFont and compared against column x plus text width, so it acts as an
		/// absolute right-hand x limit.
		/// </summary>
		private float m_nMaxWidth = 0;
		private int m_nMaxLength = 0;
		// Lines that wrapped or multi-line text added above row m_nRow and above the row after it.
		private int m_nRow = 0;
		private int m_nRowLines = 0;
		private int m_nNextRowLines = 0;
		private ArrayList m_arrOfColumns;
		private System.Drawing.Graphics m_gGfx;

		public ThermaTable() 
		{
			m_arrOfColumns = new ArrayList();
		}
		public ThermaTable(Graphics g, 
			int nNumOfRows, int nNumOfColumns, 
			float nXPos, float nYPos) 
		{
			m_nNumOfRows = nNumOfRows;
			m_nNumOfColumns = nNumOfColumns;
			m_nXPos = nXPos;
			m_nYPos = nYPos;
			m_arrOfColumns = new ArrayList();
			m_gGfx = g;
			m_nMaxLength = 32;
			for (int iCnt = 0; iCnt < nNumOfColumns; iCnt++)
			{
				COLUMN col = new COLUMN();
				col.nLength = m_nMaxLength;
				col.nChars = 0;
				col.nNumOfRows = 0;
				m_arrOfColumns.Add(col);
			}
		}
		/// <summary>
		/// Returns false and draws nothing when the row or column is out of range; the column's
		/// font must already be set by SetColumnFont.
		/// </summary>
		public bool PrintTextInCell(string sText, int nRow, int nCol)
		{
			bool ret = true;

			if (nCol >= 0 && nCol < m_nNumOfColumns
				&& nRow >=0 && nRow < m_nNumOfRows)
			{
				COLUMN col = (COLUMN)m_arrOfColumns[nCol];

				float y = 0;

				// Only moving to a later row fixes its offset from lines gathered so far, so
				// revisiting an earlier row keeps the current offset.
				if (nRow > m_nRow)
				{
					m_nRow = nRow;
					m_nRowLines = m_nNextRowLines;
				}
				// For example, row 2 with 1 extra line and a 12-unit font height draws at top +
				// 36.
				y = m_nYPos + ((nRow + m_nRowLines)*col.fntText.GetHeight(m_gGfx));
				// Kept so the lines this cell adds can be measured at the end.
				int nLines = col.nNumOfRows;

				// Count the number of new lines in this string"\r\n"
				int nNext = 0;
				while (nNext != -1)
				{
					// Each break found adds a line, and the search resumes one character past it.
					nNext = sText.IndexOf("\r\n", nNext, sText.Length - nNext);
					if (nNext != -1)
					{
						col.nNumOfRows++;
						nNext += 1;
					}
				}
				// If the text for this cell will be longer than
				// the space available in the column add new lines
				// to the text string

				float width = col.nXPos + m_gGfx.MeasureString(sText, col.fntText).Width;
				// Wrapping runs only when the text, measured from the column's left edge, reaches
				// the limit.
				if (width >= m_nMaxWidth)
				{
					int nMod = 0;
					int nLastSpace = -1;
					int start = 0;
					int count = col.nLength;
					string sTemp;
					// nMod counts characters inserted so far, 2 per break, so count + nMod maps a
					// position back into the grown string.
					while ((count + nMod) < sText.Length)
					{
						if (start == 0)
							sTemp = sText.Substring(start, count);
						else
							sTemp = sText.Substring(start, count - (start - nMod));
						width = col.nXPos + m_gGfx.MeasureString(sTemp, col.fntText).Width;
						// Grows the segment one character at a time until it reaches the limit or
						// the end of the text.
						while (width < m_nMaxWidth && (count + nMod) < sText.Length)
						{
							count++;
							sTemp = sText.Substring(start, count - (start - nMod));
							width = col.nXPos + m_gGfx.MeasureString(sTemp, col.fntText).Width;
						}
						start = count;
						// The rest of the text fits, so no further break is needed.
						if (width < m_nMaxWidth)
							break;
						// Looks back over the segment for the last space so the break falls after
						// a word; with no space, the break goes at the measured point.
						nLastSpace = sText.LastIndexOf(" ", count + nMod, sTemp.Length);
						if (nLastSpace != -1)
							sText = sText.Insert(nLastSpace + 1, "\r\n");
						else if ((count+nMod) < sText.Length)
							sText = sText.Insert(count+nMod, "\r\n");
						nMod += 2;
						col.nNumOfRows++;
						// The next segment starts after the break, words carried over included.
						start = (nLastSpace != -1) ? nLastSpace + 3 : count + nMod;
						count = start - nMod + col.nLength;
					}
				}
				if (sText != null)
				{
					m_gGfx.DrawString(sText, col.fntText, System.Drawing.Brushes.Black, new PointF(col.nXPos, y)); //member of system.drawing.brushes
					// We have to add the length  of our String(sText) to nChars
					col.nChars += sText.Length;
				}
				// The next row's offset is the largest over its cells of the current offset plus
				// the lines each cell added; an offset of 1 with 2 added lines gives 3.
				m_nNextRowLines = Math.Max(m_nNextRowLines, m_nRowLines + col.nNumOfRows - nLines);
				m_arrOfColumns[nCol] = col;
			}
			else ret = false;
			return ret;
		}
		/***********************************************************************/
		public void SetColumnWidth(int nCol, string text)
		{
			if (nCol >= 0 && nCol < m_arrOfColumns.Count)
			{
				COLUMN col = (COLUMN)m_arrOfColumns[nCol];
				// check if text length is lower than overwrite col length
				if (text.Length < col.nLength)
					col.nLength = text.Length;
				col.nWidth = col.nXPos + m_gGfx.MeasureString(text, col.fntText).Width;
				m_arrOfColumns[nCol] = col;
			}
			UpdateColumns(nCol, text);
		}
		/***********************************************************************/
		public bool SetColumnFont(int nCol, Font fntText)
		{
			bool ret = true;
			if (nCol >= 0 && nCol < m_nNumOfColumns)
			{
				COLUMN col = (COLUMN)m_arrOfColumns[nCol];
				col.fntText = fntText;
				// Integer division: 32/3 gives 10, so the limit is 10 times the width of "WWW".
				m_nMaxWidth = m_nMaxLength/3 * m_gGfx.MeasureString("WWW", col.fntText).Width;
				// Other columns get their x from the previous column's call.
				if (nCol == 0)
					col.nXPos = m_nXPos;
				col.nWidth = col.nXPos + (col.nLength*m_gGfx.MeasureString("W", col.fntText).Width);
				if ((nCol + 1) < m_nNumOfColumns)
				{
					COLUMN colNext = (COLUMN)m_arrOfColumns[nCol + 1];
					colNext.nXPos = col.nWidth;
					m_arrOfColumns[nCol + 1] = colNext;
				}
				m_arrOfColumns[nCol] = col;
			}
			else ret = false;
			return ret;
		}
		/***********************************************************************/
		public void Initialize(Graphics g, 
			int nNumOfRows, int nNumOfColumns, 
			float nXPos, float nYPos)
		{
			m_nNumOfRows = nNumOfRows;
			m_nNumOfColumns = nNumOfColumns;
			m_nXPos = nXPos;
			m_nYPos = nYPos;
			m_gGfx = g;
			m_nMaxLength = 32;
			for (int iCnt = 0; iCnt < nNumOfColumns; iCnt++)
			{
				COLUMN col = new COLUMN();
				col.nLength = 20;
				col.nNumOfRows = 0;
				col.nChars = 0;
				m_arrOfColumns.Add(col);
			}
		}
		/***********************************************************************/
		public float Top
		{
			get
			{
				return m_nYPos;
			}
		}
		/***********************************************************************/
		public float Left
		{
			get
			{
				return m_nXPos;
			}
		}

		/***********************************************************************/
		public float Height
		{
			get
			{
				float nHeight = 0;
				if (m_arrOfColumns.Count > 0)
				{
					COLUMN col;
					col = (COLUMN)m_arrOfColumns[0];
					if (col.nChars > 0)
					{
						// Counted in column 0's font once text has been drawn in it, with the lines
						// that wrapped or multi-line text added to any row; otherwise the height is 0.
						nHeight += col.fntText.GetHeight(m_gGfx) * (m_nNumOfRows + m_nNextRowLines);
					}
				}
				return nHeight;
			}
		}
		///////////////////////////////////////////////////////////////
		private void UpdateColumns(int nColChanged, string text)
		{
			if (nColChanged >= 0 && nColChanged < m_nNumOfColumns)
			{
				// update following columns
				// shift their position
				for (int iCol = nColChanged + 1; iCol < m_nNumOfColumns; iCol++)
				{
					COLUMN colPrev, colCurrent;
					colPrev = (COLUMN)m_arrOfColumns[iCol - 1];
					colCurrent = (COLUMN)m_arrOfColumns[iCol];
					// Each following column keeps its own width.
					colCurrent.nWidth += colPrev.nWidth - colCurrent.nXPos;
					// The width update must come first because it uses the old x. With a previous
					// right edge of 150 and this column at x 100 ending at 180, the column ends at
					// 230 and starts at 150.
					colCurrent.nXPos = colPrev.nWidth;
					m_arrOfColumns[iCol] = colCurrent;
				}
			}
		}
	}
}
