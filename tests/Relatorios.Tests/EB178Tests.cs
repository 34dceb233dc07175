/*
 * Tests the EB178 count reports. EB178 gives planned, given and missing counts per class and
 * subject. EB178b lists each lesson date with its count, running total and what remains. Some
 * tests first change the database with Executar, so each expected row depends on both that change
 * and the options. A configuration flag switches the counting unit between lesson periods and
 * hours, which changes both the header and the numbers.
 */
using System.Collections.Generic;
using galnevex.Services.Reports;
using Xunit;

namespace Relatorios.Tests
{
    public class EB178Tests : BaseDados
    {
        /// <summary>
        /// Subject 0 and group 0 are the defaults. TodasDisciplinasDaTurma prints every subject of
        /// the class rather than only IdDisciplina.
        /// </summary>
        private static ReportOptionsModel Opcoes(int turma, int disciplina = 0, bool todas = false, int grupo = 0)
        {
            return new ReportOptionsModel { IdsTurmas = new List<int> { turma }, IdDisciplina = disciplina, TodasDisciplinasDaTurma = todas, IdGrupoOpcaoDisciplinar = grupo };
        }

        [Fact]
        public void EB178_ListaAsDisciplinasDaTurmaComOsTemposPrevistosDadosEEmFalta()
        {
            var ficheiro = Imprimir("EB178", Opcoes(1));
            var texto = Texto(ficheiro.File);

            Assert.Equal("EB178.pdf", ficheiro.FileName);
            Assert.Contains("Contagem: Tempos", texto);
            Assert.Contains("7.º A | Inglês | 99 | 0 | 99", texto);
            // Missing is planned minus given: 165 − 5 = 160.
            Assert.Contains("7.º A | Português | 165 | 5 | 160", texto);
        }

        [Fact]
        public void EB178b_ListaAsAulasPorDataComOTotalEOQueFalta()
        {
            var texto = Texto(Imprimir("EB178b", Opcoes(1, 1)).File);

            Assert.Contains("Turma: 7.º A", texto);
            // Running totals 2, 3 and 5 leave 163, 162 and 160 of the 165 planned periods.
            var aulas = new[] { "12/09/2024 | Português | 2 | 2 | 163", "13/09/2024 | Português | 1 | 3 | 162", "16/09/2024 | Português | 2 | 5 | 160" };
            Assert.True(texto.IndexOf(aulas[0]) >= 0 && texto.IndexOf(aulas[0]) < texto.IndexOf(aulas[1]) && texto.IndexOf(aulas[1]) < texto.IndexOf(aulas[2]), texto);
            Assert.DoesNotContain("Matemática", texto);
        }

        // 45 minutos por tempo: 165 tempos = 123,75 h; 5 tempos = 3,75 h; 2 tempos = 1,5 h
        [Theory]
        [InlineData("EB178", false, "Português | 165 | 5 | 160")]
        [InlineData("EB178", true, "Português | 123,75 | 3,75 | 120")]
        [InlineData("EB178b", false, "12/09/2024 | Português | 2 | 2 | 163")]
        [InlineData("EB178b", true, "12/09/2024 | Português | 1,5 | 1,5 | 122,25")]
        public void ContaHorasQuandoAConfiguracaoODiz(string relatorio, bool horas, string linha)
        {
            // The flag is written to the configuration table before printing. In hours mode the
            // remaining column follows the converted totals, for example 123,75 − 3,75 = 120, or
            // 123,75 − 1,5 = 122,25 after the first lesson.
            Executar("UPDATE Configuracao SET CalculaContagemPelasHoras = " + (horas ? 1 : 0));

            var texto = Texto(Imprimir(relatorio, Opcoes(1, 1)).File);

            Assert.Contains("Contagem: " + (horas ? "Horas" : "Tempos"), texto);
            Assert.Contains(linha, texto);
        }

        // Matemática tem 2 + 2 tempos; com o grupo 1 só conta a aula desse grupo
        [Theory]
        [InlineData(false, 0, "17/09/2024 | Matemática | 2 | 4 | 161", "Português")]
        [InlineData(true, 0, "16/09/2024 | Português | 2 | 5 | 160", "Inglês")]
        [InlineData(false, 1, "17/09/2024 | Matemática | 2 | 2 | 163", "12/09/2024")]
        public void UmaDisciplinaOuTodasAsDaTurma(bool todas, int grupo, string linha, string ausente)
        {
            // Tags one day's lessons with group 1. Filtering by group 1 then counts only that
            // lesson, so its running total is 2 with 163 left, instead of 4 with 161.
            Executar("UPDATE Sumarios SET Fk_GrupoOpcaoDisciplinar = 1 WHERE Data = '2024-09-17'");

            var texto = Texto(Imprimir("EB178b", Opcoes(1, 2, todas, grupo)).File);

            Assert.Contains(linha, texto);
            Assert.DoesNotContain(ausente, texto);
            // With all subjects and no group, the Matemática row keeps its ungrouped totals next
            // to the other subjects' rows.
            if (todas)
            {
                Assert.Contains("17/09/2024 | Matemática | 2 | 4 | 161", texto);
            }
        }

        [Theory]
        [InlineData("EB178", 9, 0)]
        [InlineData("EB178b", 1, 3)]
        [InlineData("EB178b", 2, 1)]
        public void SemRegistosNaoImprime(string relatorio, int turma, int disciplina)
        {
            // Adds class 9 with no lessons, so selecting it gives nothing to print. The other
            // cases pair a class with a subject that yields no lessons.
            Executar("INSERT INTO Turmas (Pk_Turma, Nome, Ano) VALUES (9, 'C', 7)");

            var resultado = ReportsService.GetReport(new ReportPrintModel { ReportClassName = "galnevex.Services.Reports.Reports." + relatorio, Options = Opcoes(turma, disciplina) });

            Assert.False(resultado.Ok);
            Assert.Equal("Não existem registos para imprimir.", resultado.Message);
        }
    }
}
