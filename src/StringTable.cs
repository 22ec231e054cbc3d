/*
 * Maps integer ids to texts through three interchangeable accessors that share one lookup. The
 * table is built on first use under a lock, then read without one. An unknown id throws
 * KeyNotFoundException rather than returning null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

// The program's texts: SQL, column names, captions and messages, read once from the embedded
// strings/*.tsv resources (lines of id<TAB>"text", the text written with C# escapes).
internal static class StringTable
{
    private static readonly object SyncRoot = new object();
    private static Dictionary<int, string> texts;

    public static string ku(int id)
    {
        return Lookup(id);
    }

    public static string Get(int id)
    {
        return Lookup(id);
    }

    public static string GetMessage(int id)
    {
        return Lookup(id);
    }

    private static string Lookup(int id)
    {
        lock (SyncRoot)
        {
            // If Load throws, texts stays null, so the next lookup tries the load again.
            if (texts == null)
            {
                texts = Load();
            }
        }
        string text;
        if (!texts.TryGetValue(id, out text))
        {
            throw new KeyNotFoundException("StringTable has no text for id " + id);
        }
        return text;
    }

    private static Dictionary<int, string> Load()
    {
        Dictionary<int, string> table = new Dictionary<int, string>();
        Assembly assembly = typeof(StringTable).Assembly;
        foreach (string name in assembly.GetManifestResourceNames())
        {
            // Only resources named strings.*.tsv are read, and all of them go into one table; an
            // id found twice makes Dictionary.Add throw.
            if (!name.StartsWith("strings.") || !name.EndsWith(".tsv"))
            {
                continue;
            }
            using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(name), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0 || line[0] == '#')
                    {
                        continue;
                    }
                    int tab = line.IndexOf('\t');
                    // Each kept line must hold a tab after a decimal id, or Substring or int.Parse
                    // throws; the text after the tab is unquoted.
                    table.Add(int.Parse(line.Substring(0, tab)), Unquote(line.Substring(tab + 1)));
                }
            }
        }
        return table;
    }

    private static string Unquote(string literal)
    {
        StringBuilder text = new StringBuilder();
        for (int i = 1; i < literal.Length - 1; i++)
        {
            char c = literal[i];
            if (c != '\\')
            {
                text.Append(c);
                continue;
            }
            c = literal[++i];
            switch (c)
            {
                case 'n': text.Append('\n'); break;
                case 'r': text.Append('\r'); break;
                case 't': text.Append('\t'); break;
                case '0': text.Append('\0'); break;
                case 'u': text.Append((char)Convert.ToInt32(literal.Substring(i + 1, 4), 16)); i += 4; break;
                default: text.Append(c); break;
            }
        }
        return text.ToString();
    }
}
