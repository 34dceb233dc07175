// Exemplo: lista os relatórios de um menu ou imprime um relatório.
//   Relatorios.Exemplo <base.db> menu <Menu>
//   Relatorios.Exemplo <base.db> imprimir <pedido.json>
// Uma base de dados que não existe é criada com schema.sql e os dados de exemplo (dados.sql).
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using galnevex.Services.Reports;
using Microsoft.Data.Sqlite;

namespace Relatorios.Exemplo
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With fewer than three arguments it prints usage and exits 1. args[0] is the database
            // file, args[1] the command, args[2] the menu name or the request file.
            if (args.Length < 3)
            {
                Console.WriteLine("Uso: Relatorios.Exemplo <base.db> menu <Menu> | imprimir <pedido.json>");
                return 1;
            }
            // Seeding happens only when the file is absent: SQLite creates the file on Open, then
            // schema.sql and dados.sql from the executable's folder run together as one batch.
            if (!File.Exists(args[0]))
            {
                using (var ligacao = new SqliteConnection("Data Source=" + args[0]))
                {
                    ligacao.Open();
                    var comando = ligacao.CreateCommand();
                    comando.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"))
                        + File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "dados.sql"));
                    comando.ExecuteNonQuery();
                }
            }
            // Set after seeding so that Ligacao.Abrir, which reads INOVAR_DB, opens this same file
            // for every query the report services make.
            Environment.SetEnvironmentVariable("INOVAR_DB", "Data Source=" + args[0]);

            // Any command other than "menu" falls through to printing.
            if (args[1] == "menu")
            {
                var relatorios = ReportsService.GetReports(new ReportMenuParameters { Menu = args[2] }, new ReportUser { IsAdmin = true });
                if (!relatorios.Ok)
                {
                    Console.WriteLine(relatorios.Message);
                    return 1;
                }
                foreach (var d in relatorios.Value)
                {
                    Console.WriteLine(d.NomeReduzido + " - " + d.NomeExtenso + " (" + d.ReportClassName + ")");
                    Console.WriteLine("    opções: " + string.Join(", ", d.Opcoes) + "; obrigatórios: " + string.Join(", ", d.Campos));
                }
                return 0;
            }

            // Lets enum values in the request JSON be written by name as well as by number.
            var opcoes = new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } };
            var pedido = JsonSerializer.Deserialize<ReportPrintModel>(File.ReadAllText(args[2]), opcoes);
            var ficheiro = ReportsService.GetReport(pedido);
            if (!ficheiro.Ok)
            {
                Console.WriteLine(ficheiro.Message);
                return 1;
            }
            // Writes to the path in FileName, relative to the current directory, and prints that
            // name.
            File.WriteAllBytes(ficheiro.Value.FileName, ficheiro.Value.File);
            Console.WriteLine(ficheiro.Value.FileName);
            return 0;
        }
    }
}
