/*
 * Keeps settings as strings in memory, filled from the file by the constructor when it exists. The
 * Save overloads change only the dictionary, and the Load overloads parse with the invariant
 * culture and fall back to the caller's default. Flush or ResetSave rewrite the whole file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Settings kept as "key=value" lines in a text file in Application.persistentDataPath; read once
/// here, written on Flush.
/// </summary>
public class SaveSettingFile
{
    string path;
    Dictionary<string, string> values = new Dictionary<string, string>();

    public SaveSettingFile(string fileName)
    {
        path = Path.Combine(Application.persistentDataPath, fileName);
        if (!File.Exists(path))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(path))
        {
            int i = line.IndexOf('=');
            // Splitting at the first '=' lets values hold '=', so "a=b=c" stores key "a" with
            // "b=c". Lines with no '=', or that start with it, are dropped, and a repeated key
            // keeps its last value.
            if (i > 0)
            {
                values[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }
    }

    public void Save(string key, int value)
    {
        values[key] = value.ToString(CultureInfo.InvariantCulture);
    }

    public void Save(string key, float value)
    {
        values[key] = value.ToString(CultureInfo.InvariantCulture);
    }

    public void Save(string key, string value)
    {
        values[key] = value;
    }

    public int Load(string key, int defaultValue)
    {
        string str;
        int value;
        // A missing key, or text that is not an integer such as "1.5", yields defaultValue.
        return values.TryGetValue(key, out str) && int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public float Load(string key, float defaultValue)
    {
        string str;
        float value;
        return values.TryGetValue(key, out str) && float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
    }

    public string Load(string key, string defaultValue)
    {
        string str;
        return values.TryGetValue(key, out str) ? str : defaultValue;
    }

    public void Flush()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> pair in values)
        {
            lines.Add(pair.Key + "=" + pair.Value);
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllLines(path, lines);
    }

    public void ResetSave()
    {
        // Leaves an empty file rather than none, so later Loads give their defaults.
        values.Clear();
        Flush();
    }
}
