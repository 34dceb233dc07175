/*
 * String and dictionary helpers: splitting text into fixed-width chunks and reading a dictionary
 * entry with a fallback.
 */
using System;
using System.Collections.Generic;

namespace InovarMais.Core.Extensions.Collections
{
    public static class Collections
    {
        /// <summary>
        /// Divide o texto em pedaços de no máximo max caracteres.
        /// </summary>
        public static List<string> MidToList(this string texto, int max)
        {
            var lista = new List<string>();
            texto = texto ?? "";
            // Example: "abcdefg" with max 3 gives "abc", "def", "g". Null or empty text gives an
            // empty list. max must be positive.
            for (int i = 0; i < texto.Length; i += max)
            {
                lista.Add(texto.Substring(i, Math.Min(max, texto.Length - i)));
            }
            return lista;
        }

        public static TValue Try<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue fallback)
        {
            // A null dictionary also yields the fallback.
            return dict != null && dict.TryGetValue(key, out TValue valor) ? valor : fallback;
        }
    }
}
