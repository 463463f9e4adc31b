/*
 * Reports whether a hash kept in PlayerPrefs differs from the MD5 of the package name that MM
 * returns; with nothing stored, the check always returns false.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class CreakPro
{
    public static string APPSelfMD5 = "APPSelfMD5";

    public static bool IsCreakVer()
    {
        string serverKey = PlayerPrefs.GetString(APPSelfMD5);
        if (string.IsNullOrEmpty(serverKey))
        {
            return false;
        }
        StringBuilder ownKey = new StringBuilder();
        using (MD5 md5 = MD5.Create())
        {
            // The name's UTF-8 bytes are hashed and each byte is written as two uppercase hex
            // digits, so the stored value must be in that exact form to match.
            foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(MM.getGamePackageName())))
            {
                ownKey.Append(b.ToString("X2"));
            }
        }
        return serverKey != ownKey.ToString();
    }
}
