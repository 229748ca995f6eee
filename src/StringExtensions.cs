/*
 * String helpers: AnyEqual tells whether the string equals any of the given values.
 */
public static class StringExtensions
{
    public static bool AnyEqual(this string self, params string[] values)
    {
        foreach (string value in values)
        {
            if (self == value)
            {
                return true;
            }
        }
        return false;
    }
}
