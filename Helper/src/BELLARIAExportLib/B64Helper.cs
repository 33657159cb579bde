using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace BELLARIAExportLib
{
    public static class B64Helper
    {
        /// <summary>The image file as base64 text; with asDataUri, as a data: URI that an HTML mail can show.</summary>
        public static string LoadImage(string path, bool asDataUri)
        {
            string mime;
            using (var image = Image.FromFile(path))
                mime = ImageCodecInfo.GetImageDecoders().First(c => c.FormatID == image.RawFormat.Guid).MimeType;
            string data = Convert.ToBase64String(File.ReadAllBytes(path));
            return asDataUri ? "data:" + mime + ";base64," + data : data;
        }
    }
}
