// Replacement for the NGUI library's NGUITools and Localization. Localization reads
// Resources/Localization.txt beside the program: a CSV whose first row is KEY and the language
// names, one row a key.
using System;
using System.IO;
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }

    /// <summary>
    /// The object's component of that type, added where it has none.
    /// </summary>
    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
            component = go.AddComponent<T>();
        return component;
    }
}

public static class Localization
{
    public static string language { get; set; } = "English";

    /// <summary>
    /// The key's text in the current language; the key itself where it has none.
    /// </summary>
    public static string Get(string key)
    {
        string[] rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"));
        int column = Array.IndexOf(rows[0].Split(','), language);

        foreach (string row in rows)
        {
            string[] cells = row.Split(',');
            if (column > 0 && cells[0] == key && column < cells.Length)
                return cells[column];
        }
        return key;
    }
}
