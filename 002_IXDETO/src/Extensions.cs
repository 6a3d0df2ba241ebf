/// <summary>
/// Small helpers on arrays.
/// </summary>
public static class Extensions
{
    public static bool Contains(int[] array, int value)
    {
        return System.Array.IndexOf(array, value) >= 0;
    }
}
