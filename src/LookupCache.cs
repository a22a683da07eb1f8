/*
 * Declares shared static state for a lookup class: an int-keyed string dictionary, a binary
 * reader, byte arrays, a seed and a flag.
 */
using System.Collections.Generic;
using System.IO;

static partial class LookupCache
{
    private static readonly Dictionary<int, string> cache = new Dictionary<int, string>(25);

    private static BinaryReader reader;

    private static byte[] data;

    private static short seed;

    private static bool initialized;

    private static byte[] keyBytes;

    /// <summary>
    /// The same lookup as StringTable's.
    /// </summary>
    public static string i(int id)
    {
        return StringTable.GetString(id);
    }
}
