/*
 * Computes the MD5 digest of a string's UTF-8 bytes as a lowercase hex string, and getmd5 lazily
 * creates one shared instance.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class Md5Hasher {

    private static Md5Hasher md5script = null;

    public Md5Hasher() { }

    public static Md5Hasher getmd5()
    {
        if (md5script == null)
        {
            md5script = new Md5Hasher();
        }
        return md5script;
    }

    public string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        md5.Clear();

        string hashString = "";
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes base-16 text padded to two digits, for example 10 gives "a" and
            // then "0a", so 16 bytes make exactly 32 characters.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
