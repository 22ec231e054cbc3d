using System;
using System.IO;

internal static class TestPaths
{
    // The checkout's root: the folder that holds AlsaVel2019.csproj, above the test's output folder.
    public static string Root
    {
        get
        {
            // The path is trimmed so that the first GetDirectoryName steps to the parent rather
            // than only dropping a trailing separator.
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            while (!File.Exists(Path.Combine(folder, "AlsaVel2019.csproj")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return folder;
        }
    }
}
