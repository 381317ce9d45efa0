using System;
using System.Security.Cryptography;
using System.Text;

// Names and contents of the config tables: a table is stored as GC/<UserMd5(name)>,
// its text as Base64 of the UTF-8 bytes XORed with the key below.
public static class CryptHelper
{
    private static readonly byte[] s_key = Encoding.UTF8.GetBytes("GameConfig");

    public static string UserMd5(string str)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; ++i)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public static string EncryptString(string text)
    {
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
    }

    public static string DecryptString(string text)
    {
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text.Trim())));
    }

    private static byte[] Xor(byte[] data)
    {
        byte[] ret = new byte[data.Length];
        for (int i = 0; i < data.Length; ++i)
        {
            ret[i] = (byte)(data[i] ^ s_key[i % s_key.Length]);
        }
        return ret;
    }
}
