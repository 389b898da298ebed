using System;
using System.Collections;
using System.IO;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Provides a wrapper for a file based palette.
	/// </summary>
	public class ThermaPalette
	{
		// Local variables //
		private string palettePath;

		/// <summary>
		/// Creates this instance of the class.
		/// </summary>
		/// <param name="palettePath">Full path of the palette file.</param>
		public ThermaPalette(string palettePath)
		{
			this.palettePath = palettePath;
		}

		/// <summary>
		/// Gets the palette name from a path as a string.
		/// </summary>
		public string PaletteName
		{
			get
			{
				return Path.GetFileNameWithoutExtension(palettePath);
			}
		}

		/// <summary>
		/// Gets the palette file name as a string.
		/// </summary>
		public string PaletteFile
		{
			get
			{
				return palettePath;
			}
		}
	}

	/// <summary>
	/// Provides a wrapper for managing a set of ThermaPalette instances.
	/// </summary>
	public class ThermaPalettes
	{
		private ArrayList palettes;

		/// <summary>
		/// Creates a new instance this class.
		/// </summary>
		public ThermaPalettes()
		{
			// Lists every *.pal file in the palette folder once, at construction; a missing folder
			// gives an empty set.
			palettes = new ArrayList();
			// Dynamically add palettes from the pallette directory
			string palettePath = ThermaRegistry.GetPalettePath();
			if (Directory.Exists(palettePath))
			{
				if (!palettePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
				{
					palettePath = palettePath + Path.DirectorySeparatorChar;
				}
				DirectoryInfo directory = new DirectoryInfo(palettePath);

				FileInfo[] files = directory.GetFiles("*.pal");
				foreach (FileInfo file in files)
				{
					ThermaPalette palette = new ThermaPalette(file.FullName);
					AddPalette(palette);
				}
			}    
		}

		/// <summary>
		/// Gets the number of ThermaPalette instances contained by this class.
		/// </summary>
		public int Count
		{
			get
			{
				return palettes.Count;
			}
		}

		/// <summary>
		/// Gets an enumerator for this collection.
		/// </summary>
		/// <returns>A ThermaPalettesEnumerator instance.</returns>
		public ThermaPalettesEnumerator GetEnumerator()
		{
			return new ThermaPalettesEnumerator(this);
		}

		/// <summary>
		/// Add a new ThermaPalette wrapper instance to our collection.
		/// </summary>
		/// <param name="palette">The ThermaPalette to add to the collection.</param>
		public void AddPalette(ThermaPalette palette)
		{
			if (palette == null)
			{
				throw new ArgumentNullException();
			}
			palettes.Add(palette);
		}

		/// <summary>
		/// Procedure empties the containing collection
		/// </summary>
		public void Clear()
		{
			palettes.Clear();
		}
	
		/// <summary>
		/// Provides a simple enumerator for the current collection.
		/// </summary>
		public class ThermaPalettesEnumerator 
		{
			private int index;
			private ThermaPalettes palettes;

			/// <summary>
			/// Creates a new enumerator instance for the specified ThermaPalettes class.
			/// </summary>
			/// <param name="palettes">The ThermaPalettes instance to be enumerated.</param>
			public ThermaPalettesEnumerator(ThermaPalettes palettes)
			{
				if (palettes == null)
				{
					throw new ArgumentNullException();
				}

				this.palettes = palettes;
				// Starts before the first item, so MoveNext must be called before Current.
				this.index = -1;
			}
	
			/// <summary>
			/// Moves to the next item in the enumerator.
			/// </summary>
			/// <returns>Returns false if there is no next element to move to.</returns>
			public bool MoveNext() 
			{
				index++;
				return (index < (palettes.palettes.Count));
			}
	
			/// <summary>
			/// Gets the current ThermaPalette in the enumerator.
			/// </summary>
			public ThermaPalette Current 
			{
				get 
				{
					// Current is unchecked, so reading it before MoveNext or after it returns
					// false throws.
					return (ThermaPalette)palettes.palettes[index];
				}
			}
		}
	}
}
