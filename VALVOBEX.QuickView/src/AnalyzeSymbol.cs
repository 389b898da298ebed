using System;

namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Container for an Analyze Symbol
	/// </summary>
	public class AnalyzeSymbol : IComparable
	{
		// Temperature State strings
		const string TEMPSTATE_INVALID = "INVALID";
		/// <summary>
		/// The Get*Prefix methods map state codes to these strings: 0 NONE, 1 INVALID, 3 warning, 4
		/// low, 5 high.
		/// </summary>
		const string TEMPSTATE_NONE = "NONE";
		const string TEMPSTATE_VALUEHIGH = ">";
		const string TEMPSTATE_VALUELOW = "<";
		const string TEMPSTATE_WARNING = "*";

		// Member Variables
		string		analyzeLabel;		// Label
		int			analyzeType;		// Type
		int			tempUnit;			// Temperature Type
		double		analyzeTemp;		// Temperature
		short		analyzeTempState;	// Temperature State
		double		analyzeMinTemp;		// Minimum Temperature
		short		analyzeMinTempState;// Minimum Temperature State
		double		analyzeMaxTemp;		// Maximum Temperature
		short		analyzeMaxTempState;// Maximum Temperature State
		double		analyzeAvgTemp;		// Average Temperature
		short		analyzeAvgTempState;// Average Temperature State
		string		strTempUnit;		// Temperature Unit String
		int 		isoType;			// iso type
		

		#region Private/Internal Functions

		/// <summary>
		/// Gets the temperature state prefix for a temperature string.
		/// </summary>
		/// <returns>
		/// String representing the temp state.
		/// </returns>
		string GetTempPrefix()
		{
			string result=string.Empty;            
			// Any other code, 2 included, leaves the prefix empty. The *AsString properties then
			// print the bare value with no marker. The Min, Max and Avg versions below use the
			// same mapping on their own state fields.
			switch(analyzeTempState) 
			{			
				case 0:
					result = TEMPSTATE_NONE;
					break;
				case 1:
					result = TEMPSTATE_INVALID;
					break;
				case 3:
					result = TEMPSTATE_WARNING;
					break;
				case 5:
					result = TEMPSTATE_VALUEHIGH;
					break;
				case 4:
					result = TEMPSTATE_VALUELOW;
					break;
			}
            return result;
		}

		/// <summary>
		/// Gets the minimum temp state prefix for a minimum temperature string.
		/// </summary>
		/// <returns>
		/// String representing the min temp state.
		/// </returns>
		string GetMinTempPrefix()
		{
            string result=string.Empty;
			switch(analyzeMinTempState) 
			{			
				case 0:
					result = TEMPSTATE_NONE;
					break;
				case 1:
					result = TEMPSTATE_INVALID;
					break;
				case 3:
					result = TEMPSTATE_WARNING;
					break;
				case 5:
					result = TEMPSTATE_VALUEHIGH;
					break;
				case 4:
					result = TEMPSTATE_VALUELOW;
					break;
			}
            return result;
		}

		/// <summary>
		/// Gets the maximum temp state prefix for a temperature string.
		/// </summary>
		/// <returns>
		/// String representing the max temp state.
		/// </returns>
		string GetMaxTempPrefix()
		{
            string result=string.Empty;
			switch(analyzeMaxTempState) 
			{			
				case 0:
					result = TEMPSTATE_NONE;
					break;
				case 1:
					result = TEMPSTATE_INVALID;
					break;
				case 3:
					result = TEMPSTATE_WARNING;
					break;
				case 5:
					result = TEMPSTATE_VALUEHIGH;
					break;
				case 4:
					result = TEMPSTATE_VALUELOW;
					break;
			}
			return result;
		}

		/// <summary>
		/// Gets the average temp state prefix for a temperature string.
		/// </summary>
		/// <returns>
		/// String representing the avg temp state.
		/// </returns>
		string GetAvgTempPrefix()
		{
            string result=string.Empty;
			switch(analyzeAvgTempState) 
			{			
				case 0:
					result = TEMPSTATE_NONE;
					break;
				case 1:
					result = TEMPSTATE_INVALID;
					break;
				case 3:
					result = TEMPSTATE_WARNING;
					break;
				case 5:
					result = TEMPSTATE_VALUEHIGH;
					break;
				case 4:
					result = TEMPSTATE_VALUELOW;
					break;
			}
			return result;
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// AnalyzeSymbol constructor.
		/// </summary>
		public AnalyzeSymbol( string analyzeLabel, int analyzeType, int tempUnit )
		{
			// Only the constructor rejects a null label. The Label setter stores whatever it is
			// given.
			if ( analyzeLabel == null )
				throw new ArgumentNullException();

			this.analyzeLabel = analyzeLabel;
			this.analyzeType = analyzeType;
			this.tempUnit = tempUnit;

			// The unit text is fixed here, and there is no setter for the unit, so it always
			// matches tempUnit. Codes other than 0, 1 and 2 fall back to Celsius.
			switch( tempUnit )
			{
				case ThermaRegistry.TUNIT_CELSIUS:
				{
					strTempUnit = ThermaResources.GetResourceString("tunitCelcius");
					break;
				}
				case ThermaRegistry.TUNIT_FAHRENHEIT:
				{
					strTempUnit = ThermaResources.GetResourceString("tunitFahrenheit");
					break;
				}
				case ThermaRegistry.TUNIT_KELVIN:
				{
					strTempUnit = ThermaResources.GetResourceString("tunitKelvin");
					break;
				}
				default:
				{
					strTempUnit = ThermaResources.GetResourceString("tunitCelcius");
					break;
				}
			}
		}

		/// <summary>
		/// The analyze label property
		/// </summary>
		public string Label
		{
			get
			{				
				return analyzeLabel;
			}
			set
			{
				analyzeLabel = value;
			}
		}

		/// <summary>
		/// The analyze type property
		/// </summary>
		public int Type
		{
			get
			{
				return analyzeType;
			}
		}

		public int IsoType
		{
			get
			{
				return isoType;
			}
			set
			{
				isoType=value;
			}
		}

		/// <summary>
		/// The temperature property
		/// </summary>
		public double Temp
		{
			get
			{
				return analyzeTemp;
			}
			set
			{
				analyzeTemp = value;
			}
		}

		/// <summary>
		/// The temperature as a string property
		/// </summary>
		public string TempAsString
		{
			get
			{
				string tempString = GetTempPrefix();
				// NONE and INVALID are shown as the word alone, with no number or unit. Otherwise
				// the prefix leads the value: state 5 with 36.46 gives ">36.5", a space, then the
				// unit text. Math.Round rounds midpoints to even by default, and the decimal
				// separator follows the current culture.
				if (tempString != TEMPSTATE_INVALID && tempString != TEMPSTATE_NONE)
				{
					tempString += Math.Round(analyzeTemp,1).ToString("0.0");
					tempString += " " + strTempUnit;
				}
						
				return tempString;
			}
		}

		/// <summary>
		/// The temperature state property
		/// </summary>
		public short TempState
		{
			get
			{
				return analyzeTempState;
			}
			set
			{
				analyzeTempState = value;
			}
		}

		/// <summary>
		/// The minimum temperature property
		/// </summary>
		public double MinTemp
		{
			get
			{
				return analyzeMinTemp;
			}
			set
			{
				analyzeMinTemp = value;
			}
		}

		/// <summary>
		/// The minimum temperature as a string property
		/// </summary>
		public string MinTempAsString
		{
			get
			{
				string minTempString = GetMinTempPrefix();
				// Same rule as TempAsString, applied to the minimum value and its own state.
				if (minTempString != TEMPSTATE_INVALID && minTempString != TEMPSTATE_NONE)
				{					
					minTempString += Math.Round(analyzeMinTemp,1).ToString("0.0");
					minTempString += " " + strTempUnit;
				}

				return minTempString;
			}
		}

		/// <summary>
		/// The minimum temperature state property
		/// </summary>
		public short MinTempState
		{
			get
			{
				return analyzeMinTempState;
			}
			set
			{
				analyzeMinTempState = value;
			}
		}

		/// <summary>
		/// The maximum temperature property
		/// </summary>
		public double MaxTemp
		{
			get
			{
				return analyzeMaxTemp;
			}
			set
			{
				analyzeMaxTemp = value;
			}
		}

		/// <summary>
		/// The maximum temperature as a string property
		/// </summary>
		public string MaxTempAsString
		{
			get
			{
				string maxTempString = GetMaxTempPrefix();
				// Same rule as TempAsString, applied to the maximum value and its own state.
				if (maxTempString != TEMPSTATE_INVALID && maxTempString != TEMPSTATE_NONE)
				{					
					maxTempString += Math.Round(analyzeMaxTemp,1).ToString("0.0");
					maxTempString += " " + strTempUnit;
				}

				return maxTempString;
			}
		}

		/// <summary>
		/// The maximum temperature state property
		/// </summary>
		public short MaxTempState
		{
			get
			{
				return analyzeMaxTempState;
			}
			set
			{
				analyzeMaxTempState = value;
			}
		}

		/// <summary>
		/// The average temperature property
		/// </summary>
		public double AvgTemp
		{
			get
			{
				return analyzeAvgTemp;
			}
			set
			{
				analyzeAvgTemp = value;
			}
		}

		/// <summary>
		/// The average temperature as a string property
		/// </summary>
		public string AvgTempAsString
		{
			get
			{
				string avgTempString = GetAvgTempPrefix();
				// Same rule as TempAsString, applied to the average value and its own state.
				if (avgTempString != TEMPSTATE_INVALID && avgTempString != TEMPSTATE_NONE)
				{					
					avgTempString += Math.Round(analyzeAvgTemp, 1).ToString("0.0");
					avgTempString += " " + strTempUnit;
				}

				return avgTempString;
			}
		}

		/// <summary>
		/// The average temperature state property
		/// </summary>
		public short AvgTempState
		{
			get
			{
				return analyzeAvgTempState;
			}
			set
			{
				analyzeAvgTempState = value;
			}
		}

		/// <summary>
		/// Compares this symbol's label to another
		/// </summary>
		/// <param name="x">Symbol to compare</param>
		/// <returns>-1/0/1 depending on how the labels compare</returns>
		public int CompareTo(object x)
		{
			int result=0;
			// Anything that is not an AnalyzeSymbol, null included, compares as equal.
			// String.Compare is culture-sensitive and orders a null label before any other.
			if (x is AnalyzeSymbol)
			{
				AnalyzeSymbol ax = (AnalyzeSymbol) x;
				result = String.Compare(this.Label, ax.Label);
			}
			return result;
		}

		#endregion

	}
}
