using System.Collections.Generic;
using LitJson;
using UnityEngine;

// Texts shown to the player: a key is its own Chinese text, except the few ids listed in Resources/Strings.json.
public class LanguageManager
{
    public static readonly LanguageManager instance = new LanguageManager();

    private readonly Dictionary<string, string> strings;

    private LanguageManager()
    {
        strings = JsonMapper.ToObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Strings").text);
    }

    public string GetString(string key)
    {
        string text;
        return strings.TryGetValue(key, out text) ? text : key;
    }
}
