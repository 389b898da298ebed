/*
 * Unsigned form of Fraction: it stores a numerator and denominator and prints them in lowest
 * terms. A zero denominator counts as 1, so 10/0 prints as "10".
 */
using System;

namespace VALVOBEX.QuickView
{
	public class UFraction {

		#region Public Methods

		public UFraction( uint numer, uint denom )
		{
			_numer = numer;
			_denom = denom;
		}

		public override string ToString()
		{
			uint numer = _numer;
			uint denom = (_denom == 0) ? 1 : _denom;

			Reduce(ref numer, ref denom);

			string s = String.Empty;
			
			if (numer == 0)
				s = "0";
			else if (denom == 1)
				s = numer + String.Empty;
			else
				s = numer + @"/" + denom;

			return s;
		}

		#endregion

		#region Helpers

		static void Reduce(ref uint numer, ref uint denom) 
		{
			if (numer != 0) 
			{
				uint gcd = GCD(numer, denom);
			
				numer /= gcd;
				denom /= gcd;
			}
		}

		/// <summary>
		/// Subtracts the smaller value from the larger until the two are equal; for 8 and 12 this
		/// gives 12-8=4, then 8-4=4, so 8/12 prints as 2/3.
		/// </summary>
		static uint GCD(uint num1, uint num2) 
		{

			while (num1 != num2) 
			{
				if (num1 > num2) 
					num1 -= num2;
				else 
					num2 -= num1;
			}

			return num1;
		}

		#endregion

		#region Fields

		uint _numer;
		uint _denom;

		#endregion
	}

}
