// Stand-in for the Telerik Reporting renderer (not available here): a report is its name,
// its text items and its DataTable rows, rendered as a plain listing.
using System.Collections.Generic;
using System.Data;
using Stubs;

namespace Telerik.Reporting
{
    public class Report
    {
        public string Name { get; set; }
        public object DataSource { get; set; }
        public List<TextBox> Items { get; } = new List<TextBox>();
    }

    public class TextBox
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool PageBreakBefore { get; set; }
    }
}

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        // format: "PDF", "DOCX" (Word) or "XLS" (Excel).
        public byte[] RenderReport(string format, Telerik.Reporting.Report report)
        {
            var linhas = new List<string> { report.Name };
            foreach (var item in report.Items)
            {
                if (item.PageBreakBefore)
                {
                    linhas.Add("\f");
                }
                linhas.Add(item.Name + ": " + item.Value);
            }
            if (report.DataSource is DataTable tabela)
            {
                foreach (DataRow linha in tabela.Rows)
                {
                    linhas.Add(Escritor.Linha(linha, format == "XLS" ? "\t" : " | "));
                }
            }
            return Escritor.Escrever(linhas, format);
        }
    }
}
