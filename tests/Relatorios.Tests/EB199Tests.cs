/*
 * Tests EB199, which prints a meeting's minutes. Reuniao picks a minutes record and a class for
 * the school year, with the attachments line and the footer turned on. The tests check header
 * fields, body sections and the listed rows. Configuration flags set through Executar change the
 * numbering and order of the rows, and Formato switches the output to a Word document.
 */
using System.Collections.Generic;
using galnevex.Services.Reports;
using InovarMais.Core.Shared;
using Xunit;

namespace Relatorios.Tests
{
    public class EB199Tests : BaseDados
    {
        private static ReportOptionsModel Reuniao(int idAta, int idTurma) =>
            new ReportOptionsModel { IdAta = idAta, AnoLetivo = 2024, IdsTurmas = new List<int> { idTurma }, IndicacaoAnexos = true, Rodape = true };

        [Fact]
        public void EB199_ImprimeAAtaDaReuniaoComOsEncarregados()
        {
            var opcoes = Reuniao(1, 1);
            // With AtaFolhaSeparada the body goes on its own page. The test expects the extracted
            // text to split on '\n' into exactly two parts: header fields first, then the body,
            // attachments, footer and rows.
            opcoes.AtaFolhaSeparada = true;
            var ficheiro = Imprimir("EB199", opcoes);
            Assert.Equal("EB199.pdf", ficheiro.FileName);
            var paginas = Texto(ficheiro.File).Split('\n');
            Assert.Equal(2, paginas.Length);
            foreach (var esperado in new[] { "Ano letivo: 2024/2025", "Período: 2.º P", "Turma: 7.º A", "Curso: Ensino Básico - 3.º Ciclo",
                "Diretor de turma: Ana Maria Silva", "Cargo da direção: Diretor", "Data: 15/01/2025", "Hora: 18:30", "Local: Sala B12",
                "Ordem de trabalhos: Balanço do 1.º período" })
            {
                Assert.Contains(esperado, paginas[0]);
            }
            Assert.StartsWith("Assuntos tratados e deliberados: Foi apresentado o aproveitamento", paginas[1]);
            Assert.Contains("Anexos: Pauta do 1.º período", paginas[1]);
            Assert.Contains("Rodapé: Rua X", paginas[1]);
            // The rows run together in one string: number, student, second name, then the next
            // row. By default rows follow the class number, not the name.
            Assert.Contains("1 | Rita Alves | Paula Alves 2 | Bruno Dias | Carlos Dias", paginas[1]);
        }

        [Fact]
        public void EB199_TurmaDoProfissionalUsaOCursoAConfiguracaoEOsPeriodosDoProfissional()
        {
            // Record 2 on class 3 prints a different period, course label and four-digit row
            // numbers.
            var texto = Texto(Imprimir("EB199", Reuniao(2, 3)).File);
            foreach (var esperado in new[] { "Período: 2.º P", "Turma: 1.º TGPSI", "Curso: Técnico de Gestão e Programação de Sistemas Informáticos",
                "Diretor de turma: Rui Manuel Sousa", "1877 | Ana Pinto | Sofia Pinto 1901 | Tiago Moreira | Jorge Moreira" })
            {
                Assert.Contains(esperado, texto);
            }
        }

        [Fact]
        public void EB199_NumeroDeProcessoEOrdemAlfabeticaDaConfiguracao()
        {
            Executar("UPDATE Configuracao SET NumeroNaPautaProcesso = 1, OrdenarPautasAlfabeticamente = 1");
            // With both flags on, rows use the process number and sort by student name, so the
            // second student of the default order comes first.
            Assert.Contains("2288 | Bruno Dias | Carlos Dias 2301 | Rita Alves | Paula Alves", Texto(Imprimir("EB199", Reuniao(1, 1)).File));
        }

        [Fact]
        public void EB199_EmWordDaUmDoc()
        {
            var opcoes = Reuniao(1, 1);
            // Only the format changes, and the file extension follows it to .doc.
            opcoes.Formato = DownloadContentType.DOC;
            Assert.Equal("EB199.doc", Imprimir("EB199", opcoes).FileName);
        }
    }
}
