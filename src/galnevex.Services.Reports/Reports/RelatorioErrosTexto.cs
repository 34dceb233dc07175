/*
 * Produces a PDF of free text through the EB068 error report by giving it a one-row table and a
 * title formula, then returns the exported bytes.
 */
using System;
using System.IO;
using System.Data;
using galnevex.Services.Reports.Extensions;
namespace galnevex.Services.Reports.Reports {
    public static class RelatorioErrosTexto {
        public static byte[] Pdf(string titulo, string texto) {
            var dt = new DataTable();
            dt.Columns.Add("Tipo",typeof(string));
            dt.Columns.Add("Processo",typeof(int));
            dt.Columns.Add("Nome",typeof(string));
            dt.Columns.Add("Observacoes",typeof(string));
            // Only Observacoes carries content. The other columns get empty or zero placeholders,
            // and a null text becomes an empty string.
            dt.Rows.Add(new object[]{"",0,"",texto ?? ""});
            dt.AcceptChanges();
            using(var rd = new EnsinoBasico.EB068_Relatorio_Erros_Texto()) {
                rd.Database.Tables[0].SetDataSource(dt);
                rd.SetFormula("Titulo", titulo);
                using(var s = rd.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat)) {
                    // The stream is copied into memory so the bytes outlive the export stream and
                    // the report, which the enclosing using blocks dispose.
                    using(var m = new MemoryStream()) { s.CopyTo(m); return m.ToArray(); }
                }
            }
        }
    }
}
