/*
 * Recursively copies a directory's files and subdirectories into a destination folder, creating
 * folders as needed. The DirectoryInfo extensions and the two-argument overload all route to the
 * three-argument Copy, and everything but the overwrite overload defaults to keeping existing
 * files.
 */
using System.IO;

public static class DirectoryEX
{
    public static void CopyTo(this DirectoryInfo di, string destFolderName)
    {
        Copy(di.FullName, destFolderName, false);
    }

    public static void CopyTo(this DirectoryInfo di, string destFolderName, bool overwrite)
    {
        Copy(di.FullName, destFolderName, overwrite);
    }


    public static void Copy(string sourceFolderName, string destFolderName)
    {
        Copy(sourceFolderName, destFolderName, false);
    }

    public static void Copy(string sourceDirPath, string saveDirPath, bool overwrite)
    {
        // CreateDirectory also creates any missing parent folders of saveDirPath.
        if (!Directory.Exists(saveDirPath))
        {
            Directory.CreateDirectory(saveDirPath);
        }

        string[] files = Directory.GetFiles(sourceDirPath);
        foreach (var file in files)
        {
            // Destination paths are joined with "/", e.g. "out" plus "a.txt" gives "out/a.txt".
            string pFilePath = saveDirPath + "/" + Path.GetFileName(file);
            // Existing files are kept unless overwrite is asked for.
            if (!overwrite && File.Exists(pFilePath))
            {
                continue;
            }
            File.Copy(file, pFilePath, overwrite);
        }

        string[] directories = Directory.GetDirectories(sourceDirPath);
        foreach (var directory in directories)
        {
            // Each subdirectory recurses with the same overwrite flag, and the recursive call
            // creates the target folder first, so empty subdirectories are copied too.
            Copy(directory, saveDirPath + "/" + Path.GetFileName(directory), overwrite);
        }
    }
}
