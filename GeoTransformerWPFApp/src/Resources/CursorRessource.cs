/*
 * Cursors. scissor_open, the map's cut mode, is a placeholder: a plain crosshair in
 * scissor_open.cur, embedded in the program.
 */
using System.IO;

namespace GeoTransformerWPFApp.Resources
{
    public static class CursorRessource
    {
        public static byte[] scissor_open
        {
            get
            {
                using (Stream stream = typeof(CursorRessource).Assembly.GetManifestResourceStream("GeoTransformerWPFApp.Resources.scissor_open.cur"))
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }
    }
}
