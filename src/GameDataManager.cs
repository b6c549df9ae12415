/*
 * Stores the save as JSON, encrypted by Cypher, in a file named savedata under
 * Application.persistentDataPath. Read returns null when no file exists and otherwise the
 * decrypted text, which ToObject parses. Write creates the folder first.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public static class GameDataManager
{
    private const string FILE_NAME = "savedata";

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
    }

    public static string Read()
    {
        if (!File.Exists(FilePath))
        {
            return null;
        }
        return Cypher.Decrypt(File.ReadAllText(FilePath));
    }

    public static T ToObject<T>(string json)
    {
        return JsonConvert.DeserializeObject<T>(json);
    }

    public static void Write(SaveGamedata data)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, Cypher.Encrypt(JsonConvert.SerializeObject(data)));
    }
}
