using System.IO;
using UnityEngine;

/// <summary>
/// Saves and loads data as a JSON file of the given name in the persistent data folder.
/// </summary>
public static class DataSerialization
{
    public static bool IsFileExists(string fileName)
    {
        return File.Exists(GetPath(fileName));
    }

    public static void Save<T>(string fileName, T data)
    {
        File.WriteAllText(GetPath(fileName), JsonUtility.ToJson(data));
    }

    public static T Load<T>(string fileName)
    {
        return JsonUtility.FromJson<T>(File.ReadAllText(GetPath(fileName)));
    }

    private static string GetPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }
}
