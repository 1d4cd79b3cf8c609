using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace gTools
{
    /// <summary>
    /// Zips a folder (entries relative to it) and unzips into a folder, over SharpZipLib. An empty
    /// password means no encryption.
    /// </summary>
    public static class CZipUtil
    {
        public static void ZipFiles(string inputFolder, string zipFile, string password)
        {
            FastZip zip = new FastZip();
            zip.CreateEmptyDirectories = true;
            if (!string.IsNullOrEmpty(password)) zip.Password = password;
            zip.CreateZip(Native(zipFile), Native(inputFolder), true, null);
        }

        public static void UnZipFiles(string zipFile, string outputFolder, string password, bool deleteZipFile)
        {
            FastZip zip = new FastZip();
            zip.CreateEmptyDirectories = true;
            if (!string.IsNullOrEmpty(password)) zip.Password = password;
            zip.ExtractZip(Native(zipFile), Native(outputFolder), null);
            if (deleteZipFile) File.Delete(Native(zipFile));
        }

        // The library paths are written with '\'; on Mono they are turned into native paths so the
        // entry names come out relative and clean.
        private static string Native(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
