/*
 * Stores serializable values in PlayerPrefs. saveData turns a value into BinaryFormatter bytes,
 * then Base64 text, then URL-escaped text, and keys it by the given key or the type name. readData
 * reverses those steps, and a failed deserialization logs a warning and returns the default value.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

public class LocalDataManager {
    public static void saveData<T>(T value,string key=null) {
        byte[] _Bytes = ToBytes<T>(value);
        string _data = BytesToString(_Bytes);
        _data = UnityEngine.WWW.EscapeURL(_data);
		if (key == null) {
			// The default key is the full type name, so a value of type int is stored under
			// "System.Int32", and saves of the same type without a key overwrite each other.
			key = typeof(T).ToString ();
		}
        PlayerPrefs.SetString(key, _data);
    }

    public static T readData<T>(string key=null) {
		if (key == null) {
			key = typeof(T).ToString ();
		}
        string _data = PlayerPrefs.GetString(key);
        _data = UnityEngine.WWW.UnEscapeURL(_data);
        // A missing key reads as "", which decodes to an empty array, so BytesTo returns
        // default(T).
        if (_data == null) { return default(T); }
        byte[] _bytes = StringToBytes(_data);
        return BytesTo<T>(_bytes);
    }

    static string GenerateMd5(byte[] file) {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] fileMd5 = md5.ComputeHash(file);
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < fileMd5.Length; i++) {
            // "x2" gives two lowercase hex digits per byte, so a 16-byte hash becomes 32
            // characters.
            sb.Append(fileMd5[i].ToString("x2"));
        }
        return sb.ToString();
    }


    public static byte[] ToBytes<T>(T value) {
        BinaryFormatter _Formatter = new BinaryFormatter();
        MemoryStream _Stream = new MemoryStream();
        _Formatter.Serialize(_Stream, value);
        return _Stream.GetBuffer();
    }

    public static T BytesTo<T>(byte[] bytes) {
        T t = default(T);
        BinaryFormatter _Formatter = new BinaryFormatter();
        if (bytes.Length <= 0) { return default(T); }
        MemoryStream _Stream = new MemoryStream(bytes);
        try {
            t = (T)_Formatter.Deserialize(_Stream);
        } catch (Exception e) {
			
            Debug.LogWarning("desrilalize exception " + e.Message);
            return t;
        }
        return t;
    }

    public static string BytesToString(byte[] mbyte) {
        return Convert.ToBase64String(mbyte);
    }

    public static byte[] StringToBytes(string str) {
        return Convert.FromBase64String(str);
    }
}
