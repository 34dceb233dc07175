using System.Collections.Generic;
using System.Linq;
using galnevex.Services.Reports;
using Xunit;

namespace Relatorios.Tests
{
    /// <summary>
    /// Cronogramas do profissional. Turma 3, Programação (oferta 1): Algoritmia, 30 tempos até 17/12/2024 (já passou), com aulas
    /// do professor 4 (ativo) de 2 tempos em 05/09 (antes do 1.º período), 16/09 e 01/10 no turno 1 e 17/09 no turno 2,
    /// e do professor 3 (já não ativo) em 08/10.
    /// </summary>
    public class P105Tests : BaseDados
    {
        /// <summary>
        /// Makes the professional counts come out in hours instead of tempos. A tempo is 50 minutes
        /// when there is no formula, so 30 tempos give 1500 minutes, or 25 hours. The formula
        /// '2*45' makes a tempo 90 minutes, so the same 30 tempos become 45 hours and 6 taught
        /// tempos become 9.
        /// </summary>
        private const string Horas = "UPDATE ConfiguracoesProfissional SET SumariosPorHoraInicioFim = 1;";

        /// <summary>
        /// An empty or comma-only professores string gives an empty list, which means no teacher
        /// filter. Turno 0 means all shifts. A non-numeric entry makes int.Parse throw.
        /// </summary>
        private static ReportOptionsModel Opcoes(string professores = "", int turno = 0, bool aulasCriar = true)
        {
            return new ReportOptionsModel
                   {
                           IdsTurmas = new List<int> { 3 }, IdDisciplina = 4, Disciplina = "Programação e Sistemas de Informação",
                           IdOfertaCurricular = 1, IdOfertaTurno = turno, AnoLetivo = 2024, MostraAulasCriar = aulasCriar,
                           IdsProfessores = professores.Split(',', System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
                   };
        }

        [Theory]
        [InlineData("P105", "P105.pdf", "Docente: Rui Manuel Sousa", "2 | Estruturas de controlo | 24 | 3 | 21 | 07/01/2025 | 28/03/2025 | 21")]
        [InlineData("P105A", "P105a.pdf", "Disciplina: Inglês", "1 | Algoritmia | 30 | 6 | 24 | 16/09/2024 | 17/12/2024 | 24")]
        [InlineData("P105B", "P105b.pdf", "Maria José Ferreira | Inglês | 20 | 20 | 0 | 20/09/2024 | 13/06/2025 | --",
            "Rui Manuel Sousa | Programação e Sistemas de Informação | 54 | 9 | 45 | 16/09/2024 | 28/03/2025 | 24")]
        public void ImprimeOCronograma(string relatorio, string ficheiro, string esperado, string linha)
        {
            var resultado = Imprimir(relatorio, Opcoes());
            var texto = Texto(resultado.File);

            Assert.Equal(ficheiro, resultado.FileName);
            Assert.Contains("AnoInicioFim: 2024/2027 NomeTurma: 1.º TGPSI AnoLetivo: 2024/2025", texto);
            Assert.Contains("LegendaTemposDados: TEMPOS DADOS", texto);
            Assert.Contains(esperado, texto);
            Assert.Contains(linha, texto);
        }

        /// <summary>
        /// Teacher 4's lesson on 05/09 falls before the first period and is not counted. That
        /// leaves 16/09, 17/09 and 01/10 at 2 tempos each, 6 in all. Adding teacher 3's lesson on
        /// 08/10 gives 8.
        /// </summary>
        [Theory]
        // Sem professores escolhidos contam os ativos da oferta; os escolhidos contam mesmo que já não estejam ativos
        [InlineData("", 0, "", "Algoritmia | 30 | 6 | 24 | 16/09/2024 | 17/12/2024 | 24 |")]
        [InlineData("3,4", 0, "", "Algoritmia | 30 | 8 | 22 | 16/09/2024 | 17/12/2024 | 22 |")]
        [InlineData("3", 0, "", "Algoritmia | 30 | 2 | 28 | 08/10/2024 |")]
        // O turno (0: todos)
        [InlineData("", 1, "", "Algoritmia | 30 | 4 | 26 | 16/09/2024 |")]
        [InlineData("", 2, "", "Algoritmia | 30 | 2 | 28 | 17/09/2024 |")]
        // Horas: os minutos de um tempo da turma, 50 sem fórmula
        [InlineData("", 0, Horas, "Algoritmia | 25 | 5 | 20 |")]
        [InlineData("", 0, Horas + "UPDATE TurmasProfissional SET FormulaMinutosTempo = '2*45';", "Algoritmia | 45 | 9 | 36 |")]
        // Aulas a criar: só com tempos por dar depois de um fim previsto que já passou, e só quando pedidas
        [InlineData("", 0, "UPDATE Modulos SET Data_Conclusao = '2999-01-01';", "Algoritmia | 30 | 6 | 24 | 16/09/2024 | 01/01/2999 | -- |")]
        [InlineData("", 0, "UPDATE SumariosProfissional SET Tempos = 10 WHERE Fk_Modulo = 1;", "Algoritmia | 30 | 30 | 0 | 16/09/2024 | 17/12/2024 | -- |")]
        [InlineData("", 0, "", "Algoritmia | 30 | 6 | 24 | 16/09/2024 | 17/12/2024 | Programação", false)]
        public void ContaOsTemposDoModulo(string professores, int turno, string sql, string linha, bool aulasCriar = true)
        {
            // An empty sql runs the test on the data exactly as described on the class.
            if (sql != "")
            {
                Executar(sql);
            }

            Assert.Contains(linha, Texto(Imprimir("P105", Opcoes(professores, turno, aulasCriar)).File));
        }
    }
}
