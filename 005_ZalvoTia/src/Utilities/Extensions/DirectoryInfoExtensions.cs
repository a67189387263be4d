/*
 * Copies a directory tree recursively. At each level the files are copied first, overwriting any
 * that already exist, and then each subdirectory is copied into a folder of the same name under
 * the target.
 */
namespace ZalvoTia.Utilities.Extensions;

public static class DirectoryInfoExtensions
{
    public static void CopyTo(this DirectoryInfo source, string destination)
    {
        source.CopyTo(new DirectoryInfo(destination));
    }

    public static void CopyTo(this DirectoryInfo source, DirectoryInfo target)
    {
        if (!source.Exists)
        {
            throw new DirectoryNotFoundException("Directory " + source.FullName + " was not found.");
        }

        // CreateDirectory does nothing if the target already exists, so copying into an existing
        // folder merges the trees.
        Directory.CreateDirectory(target.FullName);
        var folders = source.GetDirectories();
        foreach (var file in source.GetFiles())
        {
            file.CopyTo(Path.Combine(target.FullName, file.Name), true);
        }

        foreach (var sub in folders)
        {
            var targetSubDir = new DirectoryInfo(Path.Combine(target.FullName, sub.Name));
            CopyTo(sub, targetSubDir);
        }
    }
}
