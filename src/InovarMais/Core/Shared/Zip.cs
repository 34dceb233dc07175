/*
 * Packs a list of streams into an in-memory zip and returns its bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace InovarMais.Core.Shared
{
    public static class Zip
    {
        /// <summary>
        /// Junta os ficheiros num zip, com as entradas 1.ext, 2.ext, ...
        /// </summary>
        public static byte[] CompressStreamsToByteArray(List<Stream> streams, string ext)
        {
            using (var m = new MemoryStream())
            {
                // leaveOpen true keeps the MemoryStream usable after the archive is disposed.
                // Disposing the archive writes the zip's closing data, so ToArray must come after
                // this block.
                using (var zip = new ZipArchive(m, ZipArchiveMode.Create, true))
                {
                    for (int i = 0; i < streams.Count; i++)
                    {
                        // ext must include the dot: ".pdf" gives 1.pdf, 2.pdf.
                        using (var entrada = zip.CreateEntry((i + 1) + ext).Open())
                        {
                            streams[i].Position = 0;
                            streams[i].CopyTo(entrada);
                        }
                    }
                }
                return m.ToArray();
            }
        }
    }
}
