namespace Relatorios.Profissional.P105_CronogramaDisciplinas
{
    public class Construtor
    {
        public string NomeCurso { get; set; }
        public string AnoInicioFim { get; set; }
        public string NomeTurma { get; set; }
        public string AnoLetivo { get; set; }
        public string LegendaTemposCurriculares { get; set; }
        public string LegendaTemposDados { get; set; }
        public string LegendaTemposFaltam { get; set; }
        public string NomeMod { get; set; }
    }

    /// <summary>
    /// Cronograma das disciplinas de uma turma do profissional: a página do P105 com uma linha por disciplina
    /// </summary>
    public class Relatorio : P105
    {
        public Relatorio(P105_CronogramaDisciplinas.Construtor construtor, bool mostraAulasCriar) : base("Cronograma (Apenas Disciplinas)", construtor, mostraAulasCriar)
        {
        }
    }
}
