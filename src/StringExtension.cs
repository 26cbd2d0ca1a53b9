using System;

public static class StringExtension
{
    // Reads a date written by DateTime.ToString(). An empty or unreadable string gives
    // default(DateTime).
    public static DateTime ToDateTime(this string value)
    {
        DateTime result;
        if (DateTime.TryParse(value, out result))
        {
            return result;
        }
        return default(DateTime);
    }
}
