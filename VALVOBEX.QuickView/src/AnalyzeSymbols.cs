using System;
using System.Collections;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Holds AnalyzeSymbol items in insertion order, with duplicates allowed, until Sort is called.
	/// Each Count method matches Type against exact values, so a type not listed in any of them is
	/// counted nowhere.
	/// </summary>
	public class AnalyzeSymbols
	{
		#region Private/Internal

		// Member Variables
		ArrayList analyzeSymbols;

		#endregion

		public AnalyzeSymbols()
		{
			analyzeSymbols = new ArrayList();
		}

		#region Public Functions

		/// <summary>
		/// The count property.
		/// </summary>
		public int Count
		{
			get
			{
				return analyzeSymbols.Count;
			}
		}

		/// <summary>
		/// The GetEnumerator function.
		/// </summary>
		/// <returns>Returns an AnalyzeSymbols enumerator.</returns>
		public AnalyzeSymbolsEnumerator GetEnumerator()
		{
			// foreach works on this class through this public GetEnumerator, because the class
			// does not implement IEnumerable.
			return new AnalyzeSymbolsEnumerator( this );
		}

		/// <summary>
		/// Adds an AnalyzeSymbol to the collection.
		/// </summary>
		/// <param name="analyzeSymbol">The analyze symbol.</param>
		public void AddAnalyzeSymbol( AnalyzeSymbol analyzeSymbol )
		{
			if ( analyzeSymbol == null )
				throw new ArgumentNullException();

			analyzeSymbols.Add( analyzeSymbol );
		}

		/// <summary>
		/// Clears the contents of the collection.
		/// </summary>
		public void Clear()
		{
			analyzeSymbols.Clear();
		}

		/// <summary>
		/// Sorts the symbols, by analyze label
		/// </summary>
		public void Sort()
		{
			// Uses AnalyzeSymbol.CompareTo, so items are ordered by label. ArrayList.Sort is not
			// stable, so symbols with equal labels may change places.
			analyzeSymbols.Sort();
		}

		/// <summary>
		/// Counts the number of areas in the collection.
		/// </summary>
		/// <returns>The count of areas.</returns>
		public int CountAreas()
		{
			int count = 0;

			foreach ( AnalyzeSymbol analyzeSymbol in analyzeSymbols )
			{
				if ( analyzeSymbol.Type == (int)IRImage.VALVOBEX_Analysis.AreaLabel ||
					 analyzeSymbol.Type == (int)IRImage.VALVOBEX_Analysis.ImageLabel ||
					 analyzeSymbol.Type == (int)IRImage.VALVOBEX_Analysis.DiffAreaLabel )
				{
					count++;
				}
			}

			return count;
		}

		/// <summary>
		/// Counts the number of lines in the collection.
		/// </summary>
		/// <returns>The count of lines.</returns>
		public int CountLines()
		{
			int count = 0;

			foreach ( AnalyzeSymbol analyzeSymbol in analyzeSymbols )
			{
				if ( analyzeSymbol.Type == (int)IRImage.VALVOBEX_Analysis.LineLabel ||
					 analyzeSymbol.Type == (int)IRImage.VALVOBEX_Analysis.DiffLineLabel )
				{
					count++;
				}
			}

			return count;
		}

		/// <summary>
		/// Counts the number of spots in the collection.
		/// </summary>
		/// <returns>The count of spots.</returns>
		public int CountSpots()
		{
			int count = 0;

			foreach ( AnalyzeSymbol analyzeSymbol in analyzeSymbols )
			{
				if ( analyzeSymbol.Type == (int)IRImage.VALVOBEX_Analysis.SpotLabel )
				{
					count++;
				}
			}

			return count;
		}

		/// <summary>
		/// Counts the number of iso (isotherms or colors) in the collection.
		/// </summary>
		/// <returns>The count of isos.</returns>
		public int CountIsos()
		{
			int count = 0;

			foreach ( AnalyzeSymbol analyzeSymbol in analyzeSymbols )
			{
				if ( analyzeSymbol.Type == (int)IRImage.VALVOBEX_Analysis.IsoThermLabel )
				{
					count++;
				}
			}

			return count;
		}		

		/// <summary>
		/// Counts the number of deltas in the collection.
		/// </summary>
		/// <returns>The count of deltas.</returns>
		public int CountDeltas()
		{
			int count = 0;

			foreach ( AnalyzeSymbol analyzeSymbol in analyzeSymbols )
			{
				if ( analyzeSymbol.Type == (int)IRImage.VALVOBEX_Analysis.DeltaTempLabel )
				{
					count++;
				}
			}

			return count;
		}

		#endregion

		#region Private/Internal Stuff

		/// <summary>
		/// AnalyzeSymbolsEnumerator class.
		/// </summary>
		public class AnalyzeSymbolsEnumerator
		{
			int				index;		// Member variables
			AnalyzeSymbols	analyzeSymbols;
				
			/// <summary>
			/// Constructor for the enumerator.
			/// </summary>
			public AnalyzeSymbolsEnumerator( AnalyzeSymbols analyzeSymbols )
			{
				if ( analyzeSymbols == null )
					throw new ArgumentNullException();

				this.analyzeSymbols = analyzeSymbols;
				// Starts before the first item. The first MoveNext moves to index 0, and an empty
				// list returns false at once.
				this.index = -1;
			}

			/// <summary>
			/// Moves the index to the next symbol.
			/// </summary>
			/// <returns>True if there is another symbol available, else false.</returns>
			public bool MoveNext()
			{
				index++;
				// The count is read on each call and nothing tracks changes. Items added during a
				// loop are visited, and nothing throws when the list is modified.
				return index < analyzeSymbols.analyzeSymbols.Count;
			}

			/// <summary>
			/// Returns the current symbol.
			/// </summary>
			public AnalyzeSymbol Current
			{
				get
				{
					// Valid only after MoveNext returned true. Otherwise the ArrayList indexer
					// throws ArgumentOutOfRangeException.
					return (AnalyzeSymbol) analyzeSymbols.analyzeSymbols[index];
				}
			}
		}

		#endregion
	}
}
