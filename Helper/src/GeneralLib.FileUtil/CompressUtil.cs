/*
 * Writes a list of files into one new zip archive and reports any failure as a message instead of
 * throwing.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace GeneralLib.FileUtil
{
    public static class CompressUtil
    {
        /// <summary>Packs the files into a new zip file; false with the reason when it fails.</summary>
        public static bool CreateZip(string zipPath, string[] files, out string message)
        {
            try
            {
                // An existing archive is deleted first because Create mode needs a new file. Each
                // entry takes only the file name, so folders are dropped.
                if (File.Exists(zipPath)) File.Delete(zipPath);
                using (var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                {
                    foreach (var file in files) zip.CreateEntryFromFile(file, Path.GetFileName(file));
                }
                message = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }
    }
}
