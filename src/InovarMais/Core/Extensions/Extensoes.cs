/*
 * Extension helpers for reading whole streams, parsing integers leniently, inclusive date ranges
 * and enum descriptions.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace InovarMais.Core.Extensions
{
    public static class Extensoes
    {
        public static byte[] ToByteArray(this Stream stream, int bufferSize = 4096)
        {
            using (var m = new MemoryStream())
            {
                if (stream.CanSeek)
                {
                    // Rewinds seekable streams so the whole content is copied, not just what
                    // follows the current position.
                    stream.Position = 0;
                }
                stream.CopyTo(m, bufferSize);
                return m.ToArray();
            }
        }

        public static int ToInt(this string texto)
        {
            // Null or unparsable text yields 0, since TryParse sets the out value to 0 on failure.
            int.TryParse(texto, out int valor);
            return valor;
        }

        public static bool IsBetween(this DateTime data, DateTime inicio, DateTime fim)
        {
            // Compares dates only, so any time on the end day still counts as inside.
            return data.Date >= inicio.Date && data.Date <= fim.Date;
        }

        public static string GetDescription(this Enum valor)
        {
            var campo = valor.GetType().GetField(valor.ToString());
            var descricao = campo?.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().FirstOrDefault();
            // Members without a DescriptionAttribute fall back to their name.
            return descricao == null ? valor.ToString() : descricao.Description;
        }
    }
}
