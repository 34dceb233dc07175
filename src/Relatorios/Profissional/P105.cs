using System;
using System.Data;
using Telerik.Reporting;

namespace Relatorios.Profissional
{
    /// <summary>
    /// Cronograma de uma disciplina do profissional
    /// </summary>
    public class P105 : Report
    {
        public class Construtor
        {
            public string NomeCurso { get; set; }
            public string AnoInicioFim { get; set; }
            public string NomeTurma { get; set; }
            public string AnoLetivo { get; set; }
            public string Docente { get; set; }
            public string Disciplina { get; set; }
            public string LegendaTemposCurriculares { get; set; }
            public string LegendaTemposDados { get; set; }
            public string LegendaTemposFaltam { get; set; }
            public string NomeMod { get; set; }
        }

        public P105(Construtor construtor, bool mostraAulasCriar)
        {
            throw new NotImplementedException();
        }

        public void AddSource(DataTable tabela)
        {
            throw new NotImplementedException();
        }

        public void SetToReport()
        {
            throw new NotImplementedException();
        }
    }
}
