using System.Globalization;

public static class Tools
{
	/// <summary>
	/// A whole number with thousands separators, whatever the device's culture: 25000 gives
	/// "25,000".
	/// </summary>
	public static string getNumericFormatString(float value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}

	public static string getNumericFormatString(long value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}
}
