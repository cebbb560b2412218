using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Helpers: the encrypted save file, XML data, time text, colours and name checks.
/// </summary>
public static class CPlugTool
{
    /// <summary>
    /// Reads a file written by SaveBinaryFile with the same key; null when there is no file or it
    /// cannot be read with that key.
    /// </summary>
    public static T LoadBinaryFile<T>(string path, string key) where T : class
    {
        if (!File.Exists(path))
        {
            return null;
        }
        try
        {
            byte[] data = File.ReadAllBytes(path);
            using (Aes aes = CreateAes(key))
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                System.Array.Copy(data, iv, iv.Length);
                byte[] plain = aes.DecryptCbc(new System.ReadOnlySpan<byte>(data, iv.Length, data.Length - iv.Length), iv);
                using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(plain, XmlDictionaryReaderQuotas.Max))
                {
                    return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("LoadBinaryFile " + path + ": " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// Writes every field of obj, private ones included, as binary XML encrypted with AES under
    /// the SHA-256 of key; a fresh IV leads the file.
    /// </summary>
    public static void SaveBinaryFile(string path, object obj, string key)
    {
        MemoryStream stream = new MemoryStream();
        using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(stream))
        {
            new DataContractSerializer(obj.GetType()).WriteObject(writer, obj);
        }
        using (Aes aes = CreateAes(key))
        {
            byte[] cipher = aes.EncryptCbc(stream.ToArray(), aes.IV);
            byte[] data = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(data, 0);
            cipher.CopyTo(data, aes.IV.Length);
            File.WriteAllBytes(path, data);
        }
    }

    static Aes CreateAes(string key)
    {
        Aes aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? string.Empty));
        return aes;
    }

    /// <summary>
    /// XML bytes to an object of type T.
    /// </summary>
    public static T GetObjectByBytes<T>(byte[] bytes)
    {
        using (MemoryStream stream = new MemoryStream(bytes))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }

    /// <summary>
    /// Seconds as "hh:mm:ss".
    /// </summary>
    public static string GetTimeStringForFloat(float seconds)
    {
        int total = (int)seconds;
        return string.Format("{0:00}:{1:00}:{2:00}", total / PublicConst.SECOND_PER_HOURE, total / PublicConst.SECOND_PER_MINUTE % 60, total % PublicConst.SECOND_PER_MINUTE);
    }

    /// <summary>
    /// 0-255 channels to a Color.
    /// </summary>
    public static Color CreateColor(int r, int g, int b, int a)
    {
        return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
    }

    public static string ToUTF8(string s)
    {
        return Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(s));
    }

    /// <summary>
    /// True when the name holds only letters (CJK included) and digits.
    /// </summary>
    public static bool isLegalName(string name)
    {
        foreach (char c in name)
        {
            if (!char.IsLetterOrDigit(c))
            {
                return false;
            }
        }
        return true;
    }
}
