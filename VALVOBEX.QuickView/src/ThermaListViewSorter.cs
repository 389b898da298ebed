using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// ThermaListViewSorter provides a comparison class for use
	/// by a list view class.
	/// </summary>
	public class ThermaListViewSorter : IComparer
	{
		private int ColumnToSort;
		private SortOrder OrderOfSort;
		private CaseInsensitiveComparer ObjectCompare;

		/// <summary>
		/// Creates an instance of this class.
		/// </summary>
		public ThermaListViewSorter()
		{
			ColumnToSort = 0;
			OrderOfSort = SortOrder.Ascending;
			ObjectCompare = new CaseInsensitiveComparer();
		}

		/// <summary>
		/// Compares two ListViewItems and returns an integer indicating which should appear first.
		/// </summary>
		/// <param name="x">First ListViewItem to compare.</param>
		/// <param name="y">Second ListViewItem to compare.</param>
		/// <returns>0 if equal, 1 if x first, -1 if y first</returns>
		public int Compare(Object x, Object y)
		{
			if (x == null || y == null)
			{
				throw new ArgumentNullException();
			}
			int compareResult = 0;
			// Both items must be ThermaListViewItem; any other type gives null here and the
			// property access below throws.
			ThermaListViewItem lvix = x as ThermaListViewItem;
			ThermaListViewItem lviy = y as ThermaListViewItem;

			// Columns: 0 name, 1 size, 2 date, 3 extension; any other value compares equal.
			switch (ColumnToSort)
			{
				case 0:	//sort by filename

					// Names and extensions compare case-insensitively by the current culture.
					compareResult = ObjectCompare.Compare(Path.GetFileName(lvix.FileName), Path.GetFileName(lviy.FileName));
					break;
				case 1:	//sort by file size

					if (lvix.FileSize > lviy.FileSize)
					{
						compareResult = 1;
					}
					else if (lvix.FileSize < lviy.FileSize)
					{
						compareResult = -1;
					}
					else
					{
						compareResult = 0;
					}

					break;
				case 3:	//sort by type

					compareResult = ObjectCompare.Compare(Path.GetExtension(lvix.FileName), Path.GetExtension(lviy.FileName));
					break;
				case 2:		// Sort by date

					compareResult = DateTime.Compare(lvix.FileDate, lviy.FileDate);
					break;
			}

			// return if item is to be descending sorted
			if (OrderOfSort == SortOrder.Ascending)
			{
				return compareResult;
			}
			else if (OrderOfSort == SortOrder.Descending)
			{
				return -(compareResult);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Gets and sets the column that we are to use for sorting items as an integer
		/// </summary>
		public int SortColumn
		{
			get
			{
				return ColumnToSort;
			}
			set
			{

				ColumnToSort = value;
			}
		}

		/// <summary>
		/// Gets and sets the Sorting order as System.Windows.Forms.SortOrder
		/// </summary>
		public SortOrder Order
		{
			get
			{
				return OrderOfSort;
			}
			set
			{
				OrderOfSort = value;
			}
		}
	}
}
