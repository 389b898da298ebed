/*
 * Holds a signed numerator and denominator and prints them as a reduced fraction. ToString treats
 * a zero denominator as 1 and prints a zero numerator as "0", then divides both parts by a GCD
 * found by repeated subtraction.
 */
using System;

namespace VALVOBEX.QuickView
{
	public class Fraction {

		#region Public Methods

		public Fraction( int numer, int denom )
		{
			_numer = numer;
			_denom = denom;
		}

		public override string ToString()
		{
			int numer = _numer;
			int denom = (_denom == 0) ? 1 : _denom;

			// Moves the sign to the numerator so the denominator given to GCD is positive; for
			// example, 6/-4 becomes -6/4, which reduces to "-3/2".
			if (denom < 0) {
				numer = numer * -1;
				denom = denom * -1;
			}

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

		static void Reduce(ref int numer, ref int denom) 
		{
			if (numer != 0) 
			{
				int gcd = GCD(Math.Abs(numer), denom);
			
				numer /= gcd;
				denom /= gcd;
			}
		}

		static int GCD(int num1, int num2) 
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

		int _numer;
		int _denom;

		#endregion
	}

}
