/*
 * Builds a Telerik report whose header text boxes come from the public properties of a header
 * object and whose rows come from a DataTable. Callers pass the table through AddSource and then
 * call SetToReport, which adds one TextBox per property (named after it, null shown as empty).
 * Unless mostraAulasCriar is set, SetToReport removes the AulasCriar column from the caller's own
 * table before binding it as DataSource. The protected constructor lets subclasses supply another
 * report name and header object.
 */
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

        private readonly object construtor;
        private readonly bool mostraAulasCriar;
        private DataTable tabela;

        public P105(Construtor construtor, bool mostraAulasCriar) : this("Cronograma", construtor, mostraAulasCriar)
        {
        }

        /// <summary>
        /// Os valores do construtor (as suas propriedades) vão para o cabeçalho
        /// </summary>
        protected P105(string nome, object construtor, bool mostraAulasCriar)
        {
            Name = nome;
            this.construtor = construtor;
            this.mostraAulasCriar = mostraAulasCriar;
        }

        public void AddSource(DataTable tabela)
        {
            this.tabela = tabela;
        }

        public void SetToReport()
        {
            foreach (var propriedade in construtor.GetType().GetProperties())
            {
                // The explicit string cast throws InvalidCastException for a non-string property
                // value, so header objects must expose only string properties; calling SetToReport
                // twice adds every box again.
                Items.Add(new TextBox { Name = propriedade.Name, Value = (string)propriedade.GetValue(construtor) ?? "" });
            }
            if (!mostraAulasCriar)
            {
                tabela.Columns.Remove("AulasCriar");
            }
            DataSource = tabela;
        }
    }
}
