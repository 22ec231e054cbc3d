/*
 * Checks that every string id in the compiled sources has exactly one line in the tsv string
 * files, then loads StringTable from the built assembly to confirm that each used id resolves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

public class StringTableTests
{
    [Fact]
    public void EveryIdOfTheBuiltFilesHasExactlyOneText()
    {
        string root = TestPaths.Root;
        string project = File.ReadAllText(Path.Combine(root, "AlsaVel2019.csproj"));
        HashSet<int> used = new HashSet<int>();
        // Only Compile items of the project are scanned; backslashes become slashes so the paths
        // also work outside Windows.
        foreach (Match item in Regex.Matches(project, "<Compile Include=\"([^\"]+)\""))
        {
            string source = File.ReadAllText(Path.Combine(root, item.Groups[1].Value.Replace('\\', '/')));
            // Ten digits starting 2103 or 2104 with no digit or dot before and no digit after, so
            // 2103443653 counts but 12103443653 does not.
            foreach (Match id in Regex.Matches(source, @"(?<![\d.])210[34]\d{6}(?!\d)"))
            {
                used.Add(int.Parse(id.Value));
            }
        }
        Dictionary<int, int> defined = new Dictionary<int, int>();
        foreach (string file in Directory.GetFiles(Path.Combine(root, "src", "strings"), "*.tsv"))
        {
            foreach (string line in File.ReadAllLines(file).Where(l => l.Length > 0 && l[0] != '#'))
            {
                // The id is the text before the first tab; a line with no tab makes IndexOf return
                // -1 and Substring throw.
                int id = int.Parse(line.Substring(0, line.IndexOf('\t')));
                defined[id] = defined.TryGetValue(id, out int count) ? count + 1 : 1;
            }
        }
        Assert.Empty(used.Where(id => !defined.ContainsKey(id)).OrderBy(id => id));
        Assert.Empty(defined.Where(pair => pair.Value > 1).Select(pair => pair.Key));

        MethodInfo get = Type.GetType("StringTable, AlsaVel2019").GetMethod("Get");
        foreach (int id in used)
        {
            Assert.NotNull(get.Invoke(null, new object[] { id }));
        }
        // An unknown id, here 1, must throw, and the message must carry the id.
        TargetInvocationException missing = Assert.Throws<TargetInvocationException>(() => get.Invoke(null, new object[] { 1 }));
        Assert.Contains("1", missing.InnerException.Message);
    }
}
