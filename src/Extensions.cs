/// <summary>
/// Returns a new array with every element except the one at index, keeping order; an empty source
/// gives an empty array.
/// </summary>
public static class Extensions
{
    public static T[] RemoveAt<T>(this T[] source, int index)
    {
        T[] dest = new T[System.Math.Max(source.Length - 1, 0)];
        for (int i = 0, j = 0; i < source.Length; i++)
        {
            if (i != index)
            {
                dest[j] = source[i];
                j++;
            }
        }

        return dest;
    }
}
