/*
 * Turns skill range text into a Range: the four lowercase names match exactly, and anything else,
 * including other casing or null, logs a message and falls back to Single.
 */
using UnityEngine;

public class Target
{
    public enum Range
    {
        Single,
        All,
        Self,
        Party
    }

    public static Range RangeFromString(string s)
    {
        switch (s)
        {
            case "single":
                return Range.Single;
            case "all":
                return Range.All;
            case "self":
                return Range.Self;
            case "party":
                return Range.Party;
            default:
                Debug.Log("Unexpected: range:" + s);
                return Range.Single;
        }
    }
}
