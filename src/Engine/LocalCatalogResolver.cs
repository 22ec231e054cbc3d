using System;
using System.IO;
using System.Xml;

// Resolves taxonomy URLs to the copies kept under a local folder (<folder>/<host>/<path>); it never goes on line.
public class LocalCatalogResolver : XmlUrlResolver
{
    private readonly string folder;

    public LocalCatalogResolver(string folder)
    {
        this.folder = folder;
    }

    public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
    {
        if (absoluteUri.Scheme == Uri.UriSchemeHttp || absoluteUri.Scheme == Uri.UriSchemeHttps)
        {
            string path = Uri.UnescapeDataString(absoluteUri.AbsolutePath).Replace('/', Path.DirectorySeparatorChar);
            string fullPath = Path.GetFullPath(Path.Combine(folder, absoluteUri.Host + path));
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The full path is compared with the folder root so decoded '..' segments cannot reach
            // files outside it; a missing file throws from File.OpenRead.
            if (!fullPath.StartsWith(root, StringComparison.Ordinal))
            {
                throw new UnauthorizedAccessException("The resolved path lies outside the local catalog folder.");
            }
            return File.OpenRead(fullPath);
        }
        return base.GetEntity(absoluteUri, role, ofObjectToReturn);
    }
}
