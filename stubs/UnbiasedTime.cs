// Replacement for the UnbiasedTime plug-in (a cheat-proof clock): here it gives the machine's local time.
using System;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    /// <summary>
    /// Moving the system clock here moves every harvest and video timer.
    /// </summary>
    public DateTime Now() { return DateTime.Now; }
}
