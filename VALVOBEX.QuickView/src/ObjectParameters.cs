namespace VALVOBEX.QuickView
{
	/// <summary>
	/// Object parameters of an IR image with their allowed ranges and units, passed between
	/// ThermaIRImage and FormObjectParameters. RelHum is a fraction (0.45 = 45 %).
	/// </summary>
	public class ObjectParameters
	{
		public double Emis;
		public double ReflTemp;
		public double AtmTemp;
		public double RelHum;
		public double Distance;

		public double minEmis;
		public double maxEmis;
		public double minReflTemp;
		public double maxReflTemp;
		public double minAtmTemp;
		public double maxAtmTemp;
		public double minRelHum;
		public double maxRelHum;
		public double minDistance;
		public double maxDistance;

		public string TempUnit = string.Empty;
		public string DistUnit = string.Empty;
	}
}
