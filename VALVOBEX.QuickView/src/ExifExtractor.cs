using System;
using System.Drawing.Imaging;
using System.Text;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Extract the exif data from an Image.
	/// </summary>
	public class ExifExtractor
	{
		#region Class Constants

		// Tag define values.
		public const int PropertyTagImageDescription	= 0x010e;
		/// <summary>
		/// Tag ids double as lookup keys for GetExifData, so a caller passes these constants to
		/// read back a value stored under the same id.
		/// </summary>
		public const int PropertyTagExifUserComment		= 0x9286;
		public const int PropertyTagExifMSComment		= 0x9c9c;
		public const int PropertyTagImageTitle			= 0x0320;
		public const int PropertyTagEquipMake			= 0x010f;
		public const int PropertyTagEquipModel			= 0x0110;
		public const int PropertyTagExifExposureTime	= 0x829a;
		public const int PropertyTagDateTime			= 0x0132;

		/// <summary>
		/// Always prints at least one decimal place and up to five, so 1/3 becomes "0.33333" and
		/// 2/1 becomes "2.0".
		/// </summary>
		public const String DOUBLETYPE_FORMAT		= "0.0####";

		/// <summary>
		/// Amount to jump the byte array while parsing.
		/// </summary>
		public const int BYTEJUMP_SHORT			= 2;
		/// <summary>
		/// Each jump is the byte size of one element, so Len divided by the jump gives the element
		/// count; a rational is two four-byte values.
		/// </summary>
		public const int BYTEJUMP_LONG			= 4;
		public const int BYTEJUMP_RATIONAL		= 8;
		public const int BYTEJUMP_SLONG			= 4;
		public const int BYTEJUMP_SRATIONAL		= 8;

		/// <summary>
		/// Value types as specified by the EXIF spec.
		/// </summary>
		public const int PropertyTagTypeByte			= 1;
		public const int PropertyTagTypeASCII			= 2;
		public const int PropertyTagTypeShort			= 3;
		public const int PropertyTagTypeLong			= 4;
		public const int PropertyTagTypeRational		= 5;
		private const int PropertyTagTypeUndefined		= 7;
		private const int PropertyTagTypeSLong			= 9;
		private const int PropertyTagTypeSRational		= 10;

		/// <summary>
		/// Determines the way to format the value
		/// </summary>
		private const int FormatInstructionNone			= 0; // No instructions do nothing here (two byte short, four byte long, signed long, or a ASCII).
		private const int FormatInstructionFraction		= 1; // (Rational numerator denominator or Signed Rational numerator denominator).
		private const int FormatInstructionAllChar		= 2; // (Undefined User Comments - See User Comment Tag definitions above).
		private const int FormatInstructionBase64		= 3; // (Byte Array)
		private const int FormatInstructionAllCharCodePage	= 4; // (ASCII Image Description Page 500).
		private const int FormatInstructionUnicode		= 5; // (Byte Array - Unicode MS User Comment).

		#endregion

		#region Instance Variables

		/// <summary>
		/// Holds one formatted string per tag id, rebuilt from scratch by each ExtractExifData
		/// call.
		/// </summary>
		private ExifDictionary dictionary = new ExifDictionary();
		private ASCIIEncoding encoding = new ASCIIEncoding ();
		#endregion

		#region Constructor

		public ExifExtractor()
		{
		}
		#endregion


		/// <summary>
		/// Extract the Exif data from an Image and store in the Dictionary
		/// </summary>
		/// <param name="img">Image to extract from</param>
		public void ExtractExifData ( System.Drawing.Image img)
		{
			if (img == null )
			{
				throw new ArgumentNullException();
			}
			
			// Cleared before the null check so values from a previous image never survive into a
			// lookup for this one.
			dictionary.Clear();
			
			if (img.PropertyItems == null)
			{
				return;
			}

			// A tag that fails to format is skipped and the later tags are still read.
			try
			{
				foreach ( PropertyItem pi in img.PropertyItems)
				{
					try
					{
						String value = this.FormatValue( pi );
						// Empty results are not stored, so GetExifData returns the same empty string
						// for a tag that formatted to nothing as for one that was never present.
						if ( value.Length > 0 )
						{
							dictionary.Add( pi.Id, value );
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Get the metadata by id.
		/// </summary>
		/// <param name="exifTag">Metadata id</param>
		/// <returns>Extracted value</returns>
		public String GetExifData( int exifTag )
		{
			// Returns an empty string rather than null for an unknown tag, so callers can test
			// Length without a null check.
			if ( dictionary.Contains( exifTag ) == true )
			{
				return dictionary[exifTag];
			}
			else
			{
				return String.Empty;
			}
		}

		#region Property Item Manipulation

		/// <summary>
		/// Format the Value by the PropertyItem type.
		/// </summary>
		/// <param name="propItem">PropertyItem to format.</param>
		/// <returns>Formatted value</returns>
		private String FormatValue( PropertyItem propItem )
		{
			if ( propItem == null )
			{
				return String.Empty;
			}

			// Expect empty string to be returned if a badly formatted exif tag value is returned.
			String retVal = String.Empty;

			// Format Instructions are used in order to let the Format... functions know how to treat the data.                    
			int formatInstr = FormatInstructionNone;
			// Only the first matching id sets the instruction; ids not listed keep
			// FormatInstructionNone and get the plain formatting for their type.
			if ( propItem.Id == 0x501B ) // ThumbnailData
			{
				formatInstr = FormatInstructionBase64;
			}
			else if ( propItem.Id == ExifExtractor.PropertyTagExifExposureTime )
			{
				formatInstr = FormatInstructionFraction;
			}
			else if ( propItem.Id == 0x9000 ) // ExifVersion
			{
				formatInstr = FormatInstructionAllChar;
			}
			else if ( propItem.Id == ExifExtractor.PropertyTagImageDescription )
			{
				formatInstr = FormatInstructionAllCharCodePage;
			}
			else if ( propItem.Id == ExifExtractor.PropertyTagExifUserComment )
			{
				formatInstr = FormatInstructionAllChar;
			}
			else if ( propItem.Id == ExifExtractor.PropertyTagExifMSComment )
			{
				formatInstr = FormatInstructionUnicode;
			}
            
			// The type code, not the tag id, picks the formatter; an instruction that does not fit
			// the type is ignored by that formatter.
			switch ( propItem.Type )
			{
				case PropertyTagTypeByte:
					retVal = FormatTagByte( propItem, formatInstr );
					break;
				case PropertyTagTypeASCII:
					retVal = FormatTagAscii( propItem, formatInstr );
					break;
				case PropertyTagTypeShort:
					retVal = FormatTagShort( propItem, formatInstr );
					break;
				case PropertyTagTypeLong:
					retVal = FormatTagLong( propItem, formatInstr );
					break;
				case PropertyTagTypeRational:
					retVal = FormatTagRational( propItem, formatInstr );
					break;
				case PropertyTagTypeUndefined:
					retVal = FormatTagUndefined( propItem, formatInstr );
					break;
				case PropertyTagTypeSLong:
					retVal = FormatTagSLong( propItem, formatInstr );
					break;
				case PropertyTagTypeSRational:
					retVal = FormatTagSRational( propItem, formatInstr );
					break;
				default:
					// Bad type dont do anything.
					retVal = String.Empty;
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Format the value as a byte
		/// </summary>
		/// <param name="propItem">Contains the byte array to format</param>
		/// <param name="formatInstr">Formatting Instruction</param>
		/// <returns>Formatted value</returns>
		private String FormatTagByte( PropertyItem propItem, int formatInstr)
		{
			String retVal = String.Empty;
			if ( formatInstr == FormatInstructionBase64)
			{
				retVal = Convert.ToBase64String( propItem.Value );
			}
			else if ( formatInstr == FormatInstructionUnicode )
			{
				UnicodeEncoding unicode = new UnicodeEncoding();
				// Len counts bytes, so a 10-byte value decodes as five UTF-16 characters; an odd
				// trailing byte cannot form a whole character.
				retVal = unicode.GetString( propItem.Value, 0, propItem.Len ) ;
			}
			else
			{
				// Produces hyphen-separated hex pairs, for example bytes 1, 2 and 255 become
				// "01-02-FF".
				retVal = BitConverter.ToString( propItem.Value, 0, propItem.Len );
			}

			return retVal;
		}

		/// <summary>
		/// Format the value as ASCII
		/// </summary>
		/// <param name="propItem">Contains the ASCII array to format</param>
		/// <param name="formatInstr">Formatting Instruction</param>
		/// <returns>Formatted value</returns>
		private String FormatTagAscii( PropertyItem propItem, int formatInstr)
		{
			String retVal = "";
			if ( formatInstr == FormatInstructionAllCharCodePage )
			{
				System.Text.Encoding enc = System.Text.Encoding.GetEncoding( 1252 ); // 1252 = Western Alphabet.
				// Len - 1 drops the final byte, the string terminator, so it does not appear in
				// the text; a Len of zero makes the count negative and throws, which skips
				// this tag.
				retVal = enc.GetString( propItem.Value, 0, propItem.Len-1 );
			}
			else
			{
				retVal = encoding.GetString( propItem.Value, 0, propItem.Len -1 );
			}
			return retVal;
		}

		/// <summary>
		/// Format the value as a short
		/// </summary>
		/// <param name="propItem">Contains the byte array to format</param>
		/// <param name="formatInstr">Formatting Instruction</param>
		/// <returns>Formatted value</returns>
		private String FormatTagShort( PropertyItem propItem, int formatInstr)
		{
			String retVal = String.Empty;
			// Values are read in machine byte order and separated by single spaces with none after
			// the last, so two shorts 1 and 2 become "1 2".
			for (int i = 0; i < propItem.Len; i+= ExifExtractor.BYTEJUMP_SHORT )
			{
				UInt16 value = BitConverter.ToUInt16(propItem.Value, i );
				retVal += value.ToString();
				// Compares against Len rather than the array length, so the space rule follows the
				// declared size of the value.
				if ((i + ExifExtractor.BYTEJUMP_SHORT) < propItem.Len )
				{
					retVal += " ";
				}
			}
			return retVal;
		}

		/// <summary>
		/// Format the value as a Long.
		/// </summary>
		/// <param name="propItem">Contains the byte array to format</param>
		/// <param name="formatInstr">Formatting Instruction</param>
		/// <returns>Formatted value</returns>
		private String FormatTagLong( PropertyItem propItem, int formatInstr)
		{
			String retVal = String.Empty;
			for (int i = 0; i < propItem.Len; i+= ExifExtractor.BYTEJUMP_LONG )
			{
				UInt32 value = BitConverter.ToUInt32(propItem.Value, i );
				retVal += value.ToString();
				if ((i + ExifExtractor.BYTEJUMP_LONG) < propItem.Len )
				{
					retVal += " ";
				}
			}
			return retVal;
		}

		/// <summary>
		/// Format the value as a rational.
		/// </summary>
		/// <param name="propItem">Contains the byte array to format.</param>
		/// <param name="formatInstr">Formatting Instructions</param>
		/// <returns>Formatted value</returns>
		private String FormatTagRational( PropertyItem propItem, int formatInstr)
		{
			String retVal = String.Empty;			

			for (int i = 0; i < propItem.Len; i+= ExifExtractor.BYTEJUMP_RATIONAL )
			{
				UInt32 numerator = BitConverter.ToUInt32(propItem.Value, i );
				// The denominator follows the numerator four bytes later, so each eight-byte step
				// holds one fraction.
				UInt32 denominator = BitConverter.ToUInt32(propItem.Value, i + 4);
				if ( formatInstr == FormatInstructionFraction )
				{
					UFraction fraction = new UFraction( numerator, denominator );
					retVal = retVal + fraction.ToString();
				}
				else
				{
					Double value = 0.0;
					// A zero denominator is shown as 0.0 instead of dividing, which would give
					// infinity or NaN.
					if ( denominator == 0 ) 
					{
						value = 0.0;
					}
					else
					{
						// For example 1 over 250 gives 0.004, printed as "0.004" by
						// DOUBLETYPE_FORMAT.
						value = (double)numerator / (double)denominator;
					}

					retVal = retVal + value.ToString(ExifExtractor.DOUBLETYPE_FORMAT);
				}


				if ((i + ExifExtractor.BYTEJUMP_RATIONAL) < propItem.Len )
				{
					retVal += " ";
				}
			}

			return retVal;
		}

		/// <summary>
		/// Format the value as an undefined type
		/// </summary>
		/// <param name="propItem">Contains the byte array to format.</param>
		/// <param name="formatInstr">Formatting Instructions.</param>
		/// <returns>Formatted value</returns>
		private String FormatTagUndefined( PropertyItem propItem, int formatInstr)
		{
			String retVal = String.Empty;

			// ASCII Character codes are contained in the first 8 bytes.
			if ( propItem.Id == ExifExtractor.PropertyTagExifUserComment )
			{
				ASCIIEncoding enc = new ASCIIEncoding();
				// Skip the first 8 bytes. These are the data typing.
				String user_comment = enc.GetString( propItem.Value, 0, propItem.Len );
				// The first eight bytes are removed after decoding; a value shorter than eight
				// bytes makes Remove throw, which skips this tag.
				retVal = user_comment.Remove( 0,8 );

			}
			else if ( formatInstr == FormatInstructionAllChar )
			{
				ASCIIEncoding enc = new ASCIIEncoding();
				// Bytes above 127 decode as '?' with ASCIIEncoding, so non-ASCII text does not
				// survive.
				retVal = enc.GetString(propItem.Value, 0, propItem.Len);
			}
			else
			{
				// Undefined types are formatted as a sequence of bytes.
				retVal = BitConverter.ToString( propItem.Value, 0, propItem.Len);
			}

			return retVal;
		}

		/// <summary>
		/// Format as a signed long.
		/// </summary>
		/// <param name="propItem">Contains the byte array to format.</param>
		/// <param name="formatInstr">Formatting Instructions.</param>
		/// <returns>Formatted value</returns>
		private String FormatTagSLong( PropertyItem propItem, int formatInstr)
		{
			String retVal = String.Empty;
			for ( int i = 0; i < propItem.Len; i+= ExifExtractor.BYTEJUMP_SLONG )
			{
				// Signed reading means a stored 0xFFFFFFFF prints as -1 here, not 4294967295 as in
				// FormatTagLong.
				Int32 value = BitConverter.ToInt32(propItem.Value, i );
				retVal += value.ToString();
				if ((i + ExifExtractor.BYTEJUMP_SLONG) < propItem.Len )
				{
					retVal += " ";
				}
			}

			return retVal;
		}

		/// <summary>
		/// Format as a signed rational.
		/// </summary>
		/// <param name="propItem">Contains the byte array to format.</param>
		/// <param name="formatInstr">Formatting Instructions.</param>
		/// <returns>Formatted value</returns>
		private String FormatTagSRational( PropertyItem propItem, int formatInstr)
		{
			String retVal = String.Empty;
			for (int i = 0; i < propItem.Len; i+= ExifExtractor.BYTEJUMP_SRATIONAL )
			{
				Int32 numerator = BitConverter.ToInt32(propItem.Value, i );
				Int32 denominator = BitConverter.ToInt32(propItem.Value, i+4);
				if ( formatInstr == FormatInstructionFraction )
				{
					Fraction fraction = new Fraction( numerator, denominator );
					retVal = retVal + fraction.ToString();
				}
				else
				{
					Double value = 0.0;
					// Same zero-denominator rule as the unsigned case, so a signed value with a
					// zero denominator also reads 0.0.
					if ( denominator == 0 ) 
					{
						value = 0.0;
					}
					else
					{
						value = (double)numerator / (double)denominator;
					}
					
					retVal = retVal + value.ToString(DOUBLETYPE_FORMAT);
				}

				if ((i + ExifExtractor.BYTEJUMP_SRATIONAL) < propItem.Len )
				{
					retVal += " ";
				}
			}

			return retVal;
		}
		#endregion
		
	} // end ExifExtractor
}
