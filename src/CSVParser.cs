using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a table kept in Resources as a text asset: one dictionary per row, keyed by the header
/// row; whole numbers are stored as int, anything else as string.
/// </summary>
public class CSVParser
{
    public static List<Dictionary<string, object>> Read(string file)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        TextAsset data = Resources.Load<TextAsset>(file);
        string[] lines = data.text.Replace("\r", "").Split('\n');
        string[] header = lines[0].Split(',');

        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim() == "") continue;

            string[] values = lines[i].Split(',');
            Dictionary<string, object> entry = new Dictionary<string, object>();
            for (int j = 0; j < header.Length && j < values.Length; j++)
            {
                int n;
                entry[header[j]] = int.TryParse(values[j], out n) ? (object)n : values[j];
            }
            list.Add(entry);
        }
        return list;
    }
}
