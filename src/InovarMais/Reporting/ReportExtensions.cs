/*
 * Renders a Telerik report to bytes through ReportProcessor as PDF, DOCX or XLS, and chooses among
 * these from a DownloadContentType.
 */
using InovarMais.Core.Shared;
using Telerik.Reporting;
using Telerik.Reporting.Processing;

namespace InovarMais.Reporting
{
    public static class ReportExtensions
    {
        public static byte[] ToPDF(this Report report)
        {
            return new ReportProcessor().RenderReport("PDF", report);
        }

        public static byte[] ToWord2007(this Report report)
        {
            return new ReportProcessor().RenderReport("DOCX", report);
        }

        public static byte[] ToExcel97(this Report report, bool comRodape)
        {
            return new ReportProcessor().RenderReport("XLS", report);
        }

        /// <summary>
        /// O relatório no formato pedido: Word, Excel ou PDF
        /// </summary>
        public static byte[] Exportar(this Report report, DownloadContentType formato)
        {
            // Only DOC (or its alias Word) and EXCEL (or Excel) change the output. Every other
            // value, including ZIP and RTF, renders PDF.
            return formato == DownloadContentType.DOC ? report.ToWord2007()
                : formato == DownloadContentType.EXCEL ? report.ToExcel97(false)
                : report.ToPDF();
        }
    }
}
