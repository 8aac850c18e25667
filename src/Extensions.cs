public static class Extensions
{
    public static T[] RemoveAt<T>(this T[] source, int index)
    {
        T[] dest = new T[source.Length - 1];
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
