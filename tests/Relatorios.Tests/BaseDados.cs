/*
 * Test base class that gives each test instance its own SQLite file in the temp folder, built from
 * schema.sql and dados.sql copied next to the test binaries, and points INOVAR_DB at it so Ligacao
 * opens that file. Because the variable is process-wide, the assembly attribute turns off parallel
 * tests. Helpers run SQL, pull the words out of a PDF and print a report by class name; Dispose
 * deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using galnevex.Services.Reports;
using Microsoft.Data.Sqlite;
using UglyToad.PdfPig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Relatorios.Tests
{
    /// <summary>
    /// Cada teste corre sobre uma base de dados nova, feita de schema.sql e dos dados do exemplo.
    /// </summary>
    public abstract class BaseDados : IDisposable
    {
        private readonly string ficheiro = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        protected BaseDados()
        {
            // Pooling=False lets each connection really close the file, so Dispose can delete it.
            Environment.SetEnvironmentVariable("INOVAR_DB", "Data Source=" + ficheiro + ";Pooling=False");
            Executar(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"))
                + File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dados.sql")));
        }

        protected void Executar(string sql)
        {
            using (var ligacao = new SqliteConnection("Data Source=" + ficheiro + ";Pooling=False"))
            {
                ligacao.Open();
                var comando = ligacao.CreateCommand();
                comando.CommandText = sql;
                comando.ExecuteNonQuery();
            }
        }

        protected static string Texto(byte[] pdf)
        {
            using (var documento = PdfDocument.Open(pdf))
            {
                return string.Join("\n", documento.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
            }
        }

        protected static FileModel Imprimir(string relatorio, ReportOptionsModel opcoes)
        {
            var resultado = ReportsService.GetReport(new ReportPrintModel { ReportClassName = "galnevex.Services.Reports.Reports." + relatorio, Options = opcoes });
            // On failure the assertion shows the error message returned by ReportsService.
            Assert.True(resultado.Ok, resultado.Message);
            return resultado.Value;
        }

        public void Dispose()
        {
            File.Delete(ficheiro);
        }
    }
}
