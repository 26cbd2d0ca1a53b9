// Stand-in for the unbiased-time plug-in: the machine clock.
using System;

public class UnbiasedTime
{
    private static UnbiasedTime instance;

    public static UnbiasedTime Instance
    {
        get
        {
            if (instance == null) instance = new UnbiasedTime();
            return instance;
        }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
