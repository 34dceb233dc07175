/*
 * Tests two reports: EB174, which lists absences by teacher and date, and EB188, which lists
 * scheduled activities. Each test builds a ReportOptionsModel and prints it with Imprimir under
 * the report's short name. It then reads the output with Texto and looks for rows whose columns
 * are joined by " | ". Faltas and Agenda fill only the options each report reads, so the expected
 * rows depend on the data the printing runs against.
 */
using System;
using System.Collections.Generic;
using galnevex.Services.Reports;
using Xunit;

namespace Relatorios.Tests
{
    public class EB174EB188Tests : BaseDados
    {
        /// <summary>
        /// Only the date range is set. DateTime.Parse reads the year-month-day strings, so a
        /// malformed one throws before any report runs.
        /// </summary>
        private static ReportOptionsModel Faltas(string inicio, string termo)
        {
            return new ReportOptionsModel { DataInicio = DateTime.Parse(inicio), DataTermo = DateTime.Parse(termo) };
        }

        /// <summary>
        /// Prints EB188 for one class and returns its text. The month label is fixed, so a title
        /// check by month only makes sense when the month number is 10.
        /// </summary>
        private static string Agenda(bool escola, int turma, int mes, string inicio, string termo)
        {
            var file = Imprimir("EB188", new ReportOptionsModel { VistaPorEscola = escola, App = 1, AnoLetivo = 2024, IdsTurmas = new List<int> { turma },
                MesNumero = mes, MesDesignacao = "Outubro", AnoCivilDoMes = 2024, DataInicio = DateTime.Parse(inicio), DataTermo = DateTime.Parse(termo) });
            return Texto(file.File);
        }

        [Fact]
        public void EB174_lista_as_faltas_por_docente_e_data()
        {
            var file = Imprimir("EB174", Faltas("2024-10-01", "2024-10-31"));
            var texto = Texto(file.File);

            // The EB174 file name keeps the "Mod. " prefix, the same short name the menu
            // definitions in ReportsServiceTests expect.
            Assert.Equal("Mod. EB174.pdf", file.FileName);
            Assert.Contains("De 01/10/2024 a 31/10/2024", texto);
            var linhas = new[] { "Ana Maria Silva | 07/10/2024 | 7.º A | Português | 2 | Justificada",
                "Ana Maria Silva | 31/10/2024 | 7.º B | Português | 1 | Injustificada", "João Pedro Costa | 15/10/2024 | 7.º A | Matemática | 1 | Injustificada" };
            // IndexOf checks the order: the first row must exist and each next row must come
            // later. A missing later row gives -1, which fails the comparison. Passing texto as
            // the message prints the whole report when the check fails.
            Assert.True(texto.IndexOf(linhas[0]) >= 0 && texto.IndexOf(linhas[0]) < texto.IndexOf(linhas[1]) && texto.IndexOf(linhas[1]) < texto.IndexOf(linhas[2]), texto);
            Assert.DoesNotContain("Rui Manuel Sousa", texto);
        }

        [Fact]
        public void EB188_lista_as_atividades_com_os_tempos()
        {
            var file = Imprimir("EB188", new ReportOptionsModel { IdsTurmas = new List<int> { 1 }, ComHorario = true,
                DataInicio = new DateTime(2024, 10, 1), DataTermo = new DateTime(2024, 10, 31) });

            Assert.Equal("EB188.pdf", file.FileName);
            Assert.Contains("10/10/2024 | 3.º - 4.º tempo | 7.º A | Matemática | Teste de Matemática", Texto(file.File));
        }

        [Fact]
        public void EB174_sem_faltas_no_intervalo_nao_imprime()
        {
            // GetReport is called directly so the failed result can be inspected. The range starts
            // the day after the mid-month absence and ends the day before the month-end one, so no
            // row matches.
            var resultado = ReportsService.GetReport(new ReportPrintModel { ReportClassName = "galnevex.Services.Reports.Reports.EB174", Options = Faltas("2024-10-16", "2024-10-30") });

            Assert.False(resultado.Ok);
            Assert.Equal("Não existem registos para imprimir.", resultado.Message);
        }

        [Fact]
        public void EB174_inclui_os_dois_dias_do_intervalo()
        {
            // A range whose start equals its end must still include that day, so the end date is
            // inclusive.
            var texto = Texto(Imprimir("EB174", Faltas("2024-10-31", "2024-10-31")).File);

            Assert.Contains("Ana Maria Silva | 31/10/2024", texto);
            Assert.DoesNotContain("15/10/2024", texto);
        }

        /// <summary>
        /// With month 10 and a later date range, the title is still the month and only the month's
        /// activity shows, so the month takes precedence over the dates. With month 0 the date
        /// range is used: the activity before its start drops out and the later one is kept.
        /// </summary>
        [Theory]
        [InlineData(10, "2024-11-05", "2024-11-05", "Mês: Outubro", "Teste de Matemática", "Teste de Português")]
        [InlineData(0, "2024-10-11", "2024-11-05", "De 11/10/2024 a 05/11/2024", "Teste de Português", "Teste de Matemática")]
        public void EB188_mes_ou_intervalo_de_datas(int mes, string inicio, string termo, string titulo, string dentro, string fora)
        {
            var texto = Agenda(false, 1, mes, inicio, termo);

            Assert.Contains(titulo, texto);
            Assert.Contains(dentro, texto);
            Assert.DoesNotContain(fora, texto);
        }

        [Theory]
        [InlineData(true, "7.º B", "Apresentação de projetos")]
        [InlineData(false, "Apresentação de projetos", "7.º A")]
        public void EB188_vista_por_escola_ou_por_turma(bool escola, string dentro, string fora)
        {
            // Month 10 is passed, so the one-day range is not what filters here. In school view
            // the output has a 7.º B row but not the project presentation. In class view the
            // presentation appears and no 7.º A row does.
            var texto = Agenda(escola, 3, 10, "2024-10-01", "2024-10-01");

            Assert.Contains(dentro, texto);
            Assert.DoesNotContain(fora, texto);
        }
    }
}
