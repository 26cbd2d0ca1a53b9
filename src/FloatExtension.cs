public static class FloatExtension
{
    // Drops the fraction, as a cast does.
    public static int ToInt(this float value)
    {
        return (int)value;
    }
}
