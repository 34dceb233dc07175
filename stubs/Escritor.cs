// Stand-in for the output side of the commercial report renderers (not available here):
// writes a plain listing of lines as a PDF (PdfPig, DejaVu Sans) or as UTF-8 text; a line "\f" starts a new page.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace Stubs
{
    public static class Escritor
    {
        private const string Fonte = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
        private const double Tamanho = 9, Margem = 40, Entrelinha = 12;

        public static byte[] Escrever(List<string> linhas, string formato)
        {
            if (formato != "PDF")
            {
                return Encoding.UTF8.GetBytes(string.Join("\r\n", linhas));
            }
            var builder = new PdfDocumentBuilder();
            var fonte = builder.AddTrueTypeFont(File.ReadAllBytes(Fonte));
            var pagina = builder.AddPage(PageSize.A4);
            var largura = pagina.PageSize.Width - 2 * Margem;
            var y = pagina.PageSize.Height - Margem;
            foreach (var texto in linhas.SelectMany(l => (l ?? "").Split('\n')))
            {
                var linha = texto.TrimEnd('\r').Replace("\t", "    ");
                if (linha == "\f")
                {
                    y = 0;
                    continue;
                }
                foreach (var parte in Partir(linha, s => Medir(pagina, fonte, s), largura))
                {
                    if (y < Margem)
                    {
                        pagina = builder.AddPage(PageSize.A4);
                        y = pagina.PageSize.Height - Margem;
                    }
                    if (parte.Length > 0)
                    {
                        pagina.AddText(parte, Tamanho, new PdfPoint(Margem, y), fonte);
                    }
                    y -= Entrelinha;
                }
            }
            return builder.Build();
        }

        public static string Linha(DataRow linha, string separador)
        {
            return string.Join(separador, linha.ItemArray.Select(v =>
                v is byte[] b ? "[imagem " + b.Length + " bytes]" : v == null || v is DBNull ? "" : v.ToString()));
        }

        private static double Medir(PdfPageBuilder pagina, PdfDocumentBuilder.AddedFont fonte, string texto)
        {
            var letras = pagina.MeasureText(texto, Tamanho, new PdfPoint(0, 0), fonte);
            return letras.Count == 0 ? 0 : letras.Max(l => l.EndBaseLine.X);
        }

        private static IEnumerable<string> Partir(string linha, Func<string, double> medir, double largura)
        {
            var atual = "";
            foreach (var palavra in linha.Split(' '))
            {
                var tentativa = atual.Length == 0 ? palavra : atual + " " + palavra;
                if (atual.Length > 0 && medir(tentativa) > largura)
                {
                    yield return atual;
                    atual = palavra;
                }
                else
                {
                    atual = tentativa;
                }
                while (atual.Length > 1 && medir(atual) > largura)
                {
                    var n = atual.Length - 1;
                    while (n > 1 && medir(atual.Substring(0, n)) > largura)
                    {
                        n--;
                    }
                    yield return atual.Substring(0, n);
                    atual = atual.Substring(n);
                }
            }
            yield return atual;
        }
    }
}
