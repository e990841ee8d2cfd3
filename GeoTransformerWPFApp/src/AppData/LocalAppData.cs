/*
 * Resolves paths inside a Geotransformer folder under the user's local application data directory,
 * creating that folder on demand.
 */
using System;
using System.IO;

namespace GeoTransformerWPFApp.AppData
{
    class LocalAppData
    {
        /// <summary>
        /// Joins the file name to the folder; afterwards the folder exists, but the file need not.
        /// </summary>
        public static string GetFullPathForFile(string file)
        {
            return Path.Combine(GetLocalAppDataFolder(), file);
        }

        public static string GetLocalAppDataFolder()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Geotransformer");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }
    }
}
