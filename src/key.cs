using System;
using System.Text;

/// <summary>
/// The save file's encoding. Every stored value but an item's name and text goes through it, and
/// rows are found by comparing encoded text, so the same input always gives the same output, in
/// every instance. The UTF-8 bytes are mixed with a fixed byte sequence and written as Base64:
/// exact round trip, different inputs give different outputs, printable, never throws.
/// </summary>
public class key
{
    private static readonly byte[] mix = Encoding.ASCII.GetBytes("badthing.db/wp.pn.pr");

    public string Encrypto(string plain)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(plain ?? string.Empty);
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= mix[i % mix.Length];
        }
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// Text that is not Base64 comes back unchanged.
    /// </summary>
    public string Decrypto(string coded)
    {
        byte[] bytes;
        try
        {
            bytes = Convert.FromBase64String(coded ?? string.Empty);
        }
        catch (FormatException)
        {
            return coded;
        }
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= mix[i % mix.Length];
        }
        return Encoding.UTF8.GetString(bytes);
    }
}
