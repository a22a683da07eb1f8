/*
 * Returns the text for a numeric id by reading a record from an embedded resource, transforming
 * its bytes with XorCipher and a key, and caching the result. On first use it opens the resource
 * and reads a header that sets either one fixed key for every record or a key length. The id
 * combined with a constant gives the record's stream offset. When the cache reaches 303 entries,
 * the reader and keys are released, and a later id not in the cache reopens the stream.
 */
using System.IO;
using System.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

internal static class StringTable
{
    private static readonly Dictionary<int, string> cache = new Dictionary<int, string>(303);
    private static BinaryReader reader;
    private static byte[] fixedKey;
    private static short keyLength;
    private static byte[] publicKeyToken;
    private static bool hashOnly;

    /// <summary>
    /// Synchronized locks on the type, so two threads never move the shared reader position or add
    /// to the cache at once.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static string GetString(int id)
    {
        string text;
        if (cache.TryGetValue(id, out text))
            return text;
        if (reader == null)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            Assembly callingAssembly = Assembly.GetCallingAssembly();
            hashOnly = false;
            reader = new BinaryReader(executingAssembly.GetManifestResourceStream("\u2000\u200A\u2007\u2009\u200A\u2009\u2005\u2004\u2006\u2001\u2002"));
            short header = (short)(reader.ReadInt16() ^ -1974);
            if (header == 0)
            {
                keyLength = (short)(reader.ReadInt16() ^ 10440);
            }
            else
            {
                fixedKey = reader.ReadBytes(header);
            }
            AssemblyName name = callingAssembly.GetName();
            publicKeyToken = name.GetPublicKeyToken();
            // An empty token is treated like none, so the extra masking step below is skipped.
            if (publicKeyToken != null && publicKeyToken.Length == 0)
            {
                publicKeyToken = null;
            }
        }
        int offset = id ^ 1641056275;
        reader.BaseStream.Position = offset;
        byte[] key;
        if (fixedKey != null)
        {
            key = fixedKey;
        }
        else
        {
            short length;
            // A length of -1 means each record stores its own key length; a length of zero gives a
            // null key.
            if (keyLength == -1)
            {
                length = (short)(reader.ReadInt16() ^ -5405 ^ offset);
            }
            else
            {
                length = keyLength;
            }
            key = length == 0 ? null : reader.ReadBytes(length);
        }
        int count = reader.ReadInt32() ^ offset ^ -261486457;
        // The top bit of the stored count marks one-byte characters and is cleared to get the byte
        // count.
        bool isSingleByte = (count & int.MinValue) != 0;
        if (isSingleByte)
        {
            count &= int.MaxValue;
        }
        byte[] data = XorCipher.Transform(key, reader.ReadBytes(count));
        if ((publicKeyToken != null) != hashOnly)
        {
            for (int i = 0; i < count; i++)
            {
                // Each mask is the token byte at i mod 8 rotated left by 3 bits; 0x81 becomes
                // 0x0C.
                byte mask = publicKeyToken[i & 7];
                mask = (byte)(mask << 3 | mask >> 5);
                data[i] = (byte)(data[i] ^ mask);
            }
        }
        if (isSingleByte && !hashOnly)
        {
            char[] chars = new char[count];
            for (int i = 0; i < count; i++)
            {
                chars[i] = (char)data[i];
            }
            text = new string(chars);
        }
        else
        {
            text = Encoding.Unicode.GetString(data, 0, data.Length);
        }
        if (hashOnly)
        {
            text = (id + count ^ 936568).ToString("X");
        }
        // Interning makes repeated lookups of equal text share one string instance.
        text = string.Intern(text);
        cache.Add(id, text);
        if (cache.Count == 303)
        {
            reader.Close();
            reader = null;
            publicKeyToken = null;
            fixedKey = null;
        }
        return text;
    }

    public static string Get(int id)
    {
        return GetString(id);
    }

    public static string lf(int id)
    {
        return GetString(id);
    }
}
