/*
 * Text and PDF helpers: merging several PDFs into one, writing numbers as Portuguese words, and
 * naming months. PorExtenso2 builds the words recursively from the word tables, splitting the
 * number into thousands, hundreds and tens.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InovarMais.Core.Extensions;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Writer;

namespace InovarServices.GLOBAL_
{
    public class UtilService
    {
        private static readonly string[] Unidades = { "zero", "um", "dois", "três", "quatro", "cinco", "seis", "sete", "oito", "nove", "dez", "onze", "doze", "treze", "catorze", "quinze", "dezasseis", "dezassete", "dezoito", "dezanove" };
        /// <summary>
        /// Indexed by the tens digit. Slots 0 and 1 stay empty because numbers below 20 come from
        /// Unidades.
        /// </summary>
        private static readonly string[] Dezenas = { "", "", "vinte", "trinta", "quarenta", "cinquenta", "sessenta", "setenta", "oitenta", "noventa" };
        /// <summary>
        /// Indexed by the hundreds digit. Cento serves 101 to 199, while exactly 100 is handled
        /// apart as cem.
        /// </summary>
        private static readonly string[] Centenas = { "", "cento", "duzentos", "trezentos", "quatrocentos", "quinhentos", "seiscentos", "setecentos", "oitocentos", "novecentos" };
        private static readonly string[] Meses = { "janeiro", "fevereiro", "março", "abril", "maio", "junho", "julho", "agosto", "setembro", "outubro", "novembro", "dezembro" };

        /// <summary>
        /// Junta os PDFs num só, com uma folha em branco entre eles quando pedido
        /// </summary>
        public static byte[] JuntarVariosPDFsNumSo(List<Stream> pdfs, bool folhaEmBrancoParaSeparar)
        {
            var ficheiros = new List<byte[]>();
            foreach (var pdf in pdfs)
            {
                // A blank A4 page goes before every PDF except the first, so separators fall only
                // between documents.
                if (folhaEmBrancoParaSeparar && ficheiros.Any())
                {
                    var branco = new PdfDocumentBuilder();
                    branco.AddPage(PageSize.A4);
                    ficheiros.Add(branco.Build());
                }
                ficheiros.Add(pdf.ToByteArray());
            }
            // PdfPig joins the byte arrays in list order, blanks included.
            return PdfMerger.Merge(ficheiros);
        }

        /// <summary>
        /// O número por extenso: 5 -> cinco, 2024 -> dois mil e vinte e quatro
        /// </summary>
        public string PorExtenso2(int numero)
        {
            // Numbers below 20 come straight from the table; a negative number is not a valid
            // index and throws.
            if (numero < 20)
            {
                return Unidades[numero];
            }
            if (numero < 100)
            {
                // For example, 47 gives quarenta e sete and 40 gives quarenta.
                return Dezenas[numero / 10] + (numero % 10 == 0 ? "" : " e " + Unidades[numero % 10]);
            }
            if (numero < 1000)
            {
                if (numero == 100)
                {
                    return "cem";
                }
                // For example, 345 gives trezentos e quarenta e cinco and 300 gives trezentos.
                return Centenas[numero / 100] + (numero % 100 == 0 ? "" : " e " + PorExtenso2(numero % 100));
            }
            var milhares = numero / 1000;
            var resto = numero % 1000;
            // One thousand is mil, not um mil. Larger counts recurse, so 3000 gives três mil.
            var texto = milhares == 1 ? "mil" : PorExtenso2(milhares) + " mil";
            if (resto == 0)
            {
                return texto;
            }
            // Portuguese joins with e when the rest is under 100 or whole hundreds. So 2024 gives
            // dois mil e vinte e quatro and 1500 gives mil e quinhentos, while 1234 gives mil
            // duzentos e trinta e quatro.
            return texto + (resto < 100 || resto % 100 == 0 ? " e " : " ") + PorExtenso2(resto);
        }

        public string DaNomeMes(int mes, bool comMaiuscula)
        {
            // The month runs from 1 to 12; any other value is not a valid array index and throws.
            var nome = Meses[mes - 1];
            // For example, 3 with comMaiuscula gives Março.
            return comMaiuscula ? char.ToUpper(nome[0]) + nome.Substring(1) : nome;
        }
    }
}
