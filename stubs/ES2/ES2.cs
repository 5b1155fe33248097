// Stand-in for the Easy Save 2 plugin: each key is a JSON file under Application.persistentDataPath (no encryption).
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class ES2
{
    // "name?encrypt=true" names the same entry as "name": options are dropped.
    public static string PathOf(string identifier)
    {
        int q = identifier.IndexOf('?');
        string key = q < 0 ? identifier : identifier.Substring(0, q);
        foreach (char c in Path.GetInvalidFileNameChars()) key = key.Replace(c, '_');
        return Path.Combine(Application.persistentDataPath, key + ".json");
    }

    public static bool Exists(string identifier) => File.Exists(PathOf(identifier));

    public static T Load<T>(string identifier)
    {
        string path = PathOf(identifier);
        if (!File.Exists(path)) throw new FileNotFoundException("ES2: no saved data for " + identifier, path);
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
    }

    public static void Save<T>(T param, string identifier)
    {
        string path = PathOf(identifier);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonConvert.SerializeObject(param));
    }
}
