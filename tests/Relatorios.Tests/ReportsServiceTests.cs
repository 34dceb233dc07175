/*
 * Tests the report service's menu catalogue, its input checks and the publisher that joins pages.
 * GetReports maps a menu key to report definitions, and their options can depend on the user.
 * GetReport returns a failed result with a message when the model or a required selection is
 * missing. The publisher test adds pages and checks how PDFs are merged. Word or Excel output with
 * several pages becomes a zip, and the format and extension passed by ref change with it.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using galnevex.Services.Reports;
using galnevex.Services.Reports.Reports;
using InovarMais.Core.Shared;
using UglyToad.PdfPig;
using Xunit;

namespace Relatorios.Tests
{
    public class ReportsServiceTests : BaseDados
    {
        [Fact]
        public void GetReports_DaUmaDefinicaoPorRelatorioDeCadaMenu()
        {
            // Each key maps to the expected short names, space-joined. An unknown key yields no
            // definitions, hence the empty string.
            var menus = new Dictionary<string, string>
            {
                ["Turmas_Atas_CT"] = "EB111 EB111b",
                ["Turmas_Atas_EE"] = "EB199",
                ["Docentes_Faltas"] = "Mod. EB174",
                ["Avaliacoes_Agenda"] = "EB188",
                ["Turmas_Cronograma_Basico"] = "EB178 EB178b",
                ["Sumarios_Cronograma_Basico"] = "EB178 EB178b",
                ["Turmas_Cronograma_Profissional"] = "P105 P105a P105b",
                ["Sumarios_Cronograma_Profissional"] = "P105 P105a P105b",
                ["Outro"] = ""
            };
            foreach (var menu in menus)
            {
                var r = ReportsService.GetReports(new ReportMenuParameters { Menu = menu.Key }, new ReportUser { IsAdmin = true });
                // string.Join keeps the order, so this also checks the order of definitions within
                // each menu.
                Assert.Equal(menu.Value, string.Join(" ", r.Value.Select(d => d.NomeReduzido)));
            }

            // Single() fails unless the menu returns exactly one definition. A default user is
            // enough here.
            var eb174 = ReportsService.GetReports(new ReportMenuParameters { Menu = "Docentes_Faltas" }, new ReportUser()).Value.Single();
            Assert.Equal("Relação de faltas de docente", eb174.NomeExtenso);
            Assert.Equal("galnevex.Services.Reports.Reports.EB174", eb174.ReportClassName);
            // The options compare as an ordered array, so both content and order must match.
            Assert.Equal(new[] { ReportOptionEnum.DataInicio_DataTermo, ReportOptionEnum.PDF_DOC_Excel }, eb174.Opcoes);
            Assert.Equal(new[] { ReportCamposObrigatoriosEnum.Convocatoria }, ReportsService.GetReports(new ReportMenuParameters { Menu = "Turmas_Atas_EE" }, new ReportUser()).Value.Single().Campos);

            // A blank menu key gives a failure message, unlike the unknown key above, which gives
            // an empty list.
            Assert.Equal("Não foi possível gerar os relatórios.", ReportsService.GetReports(new ReportMenuParameters { Menu = " " }, new ReportUser()).Message);
        }

        [Theory]
        [InlineData(false, 1, true)]
        [InlineData(false, 2, false)]
        [InlineData(true, 2, true)]
        public void GetReports_AtaEmWordSoParaAdminOuDiretorDaTurma(bool admin, int idProfessor, bool comWord)
        {
            var r = ReportsService.GetReports(new ReportMenuParameters { Menu = "Turmas_Atas_CT", IdTurma = 1 }, new ReportUser { IsAdmin = admin, IdProfessor = idProfessor });
            // Across the three cases, a non-admin gets the Word option only as professor 1 on
            // class 1, while an admin gets it regardless.
            Assert.Equal(comWord, r.Value.First().Opcoes.Contains(ReportOptionEnum.PDF_DOC));
        }

        [Theory]
        [InlineData(null, "Não foi possível gerar o relatório.")]
        [InlineData("galnevex.Services.Reports.Reports.Nenhum", "No report")]
        [InlineData("galnevex.Services.Reports.Reports.EB178", "Não selecionou a turma.")]
        [InlineData("galnevex.Services.Reports.Reports.EB178b", "Não selecionou a disciplina.")]
        [InlineData("galnevex.Services.Reports.Reports.EB111", "Não selecionou uma convocatória.")]
        public void GetReport_DevolveAMensagemDoQueFalta(string relatorio, string mensagem)
        {
            // Every model selects class 1 only, so each report fails on the next field it needs. A
            // null model and an unknown class name give generic messages.
            var modelo = relatorio == null ? null : new ReportPrintModel { ReportClassName = relatorio, Options = new ReportOptionsModel { IdsTurmas = new List<int> { 1 } } };
            // EndsWith("EB178") excludes EB178b, whose name ends in "b". Only EB178 has its class
            // list emptied, so it fails on the class.
            if (relatorio != null && relatorio.EndsWith("EB178"))
            {
                modelo.Options.IdsTurmas.Clear();
            }
            var r = ReportsService.GetReport(modelo);
            Assert.False(r.Ok);
            Assert.Equal(mensagem, r.Message);
        }

        [Fact]
        public void RelatorioErrosTexto_FazUmPdfComTituloETexto()
        {
            // Pdf renders a title and body into PDF bytes that Texto can read back.
            var texto = Texto(RelatorioErrosTexto.Pdf("Erros na importação", "O aluno João não tem número."));
            Assert.Contains("Titulo: Erros na importação", texto);
            Assert.Contains("O aluno João não tem número.", texto);
        }

        [Fact]
        public void ReportTelerik_PublicaAsPaginas()
        {
            var pdf = RelatorioErrosTexto.Pdf("A", "B");
            // A local function, so each case starts with a fresh publisher and two copies of the
            // same PDF. With the blank-sheet flag the total rises from 2 pages to 3.
            int Paginas(bool folhaEmBranco)
            {
                var r = new ReportTelerik();
                r.AddPage(pdf);
                r.AddPage(pdf);
                var formatoPdf = DownloadContentType.Pdf;
                var extensaoPdf = ".pdf";
                // Format and extension are passed by ref because publishing may replace them.
                using (var d = PdfDocument.Open(r.PublishWithFileName(ref formatoPdf, ref extensaoPdf, "X", folhaEmBranco)))
                {
                    return d.NumberOfPages;
                }
            }
            Assert.Equal(2, Paginas(false));
            Assert.Equal(3, Paginas(true));

            var word = new ReportTelerik();
            word.AddPage(Encoding.UTF8.GetBytes("um"));
            var formato = DownloadContentType.Word;
            var extensao = ".doc";
            // A single Word page comes back unchanged, and the format and extension stay as given.
            Assert.Equal("um", Encoding.UTF8.GetString(word.PublishWithFileName(ref formato, ref extensao, "X")));
            Assert.Equal((DownloadContentType.Word, ".doc"), (formato, extensao));
            word.AddPage(Encoding.UTF8.GetBytes("dois"));
            // A second page makes the Word output a zip with numbered entries, and the ref
            // arguments switch to zip.
            using (var zip = new ZipArchive(new MemoryStream(word.PublishWithFileName(ref formato, ref extensao, "X"))))
            {
                Assert.Equal(new[] { "1.doc", "2.doc" }, zip.Entries.Select(e => e.FullName));
            }
            Assert.Equal((DownloadContentType.Zip, ".zip"), (formato, extensao));

            var excel = new ReportTelerik();
            excel.AddPage(Encoding.UTF8.GetBytes("um"));
            excel.AddPage(Encoding.UTF8.GetBytes("dois"));
            formato = DownloadContentType.Excel;
            extensao = ".xls";
            // The returned bytes are ignored. Only the switch of two Excel pages to zip is
            // checked.
            excel.PublishWithFileName(ref formato, ref extensao, "X");
            Assert.Equal((DownloadContentType.Zip, ".zip"), (formato, extensao));

            formato = DownloadContentType.Pdf;
            extensao = ".pdf";
            // Publishing with no pages added returns null.
            Assert.Null(new ReportTelerik().PublishWithFileName(ref formato, ref extensao, "X"));
        }
    }
}
