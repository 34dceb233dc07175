/*
 * Produces two schedule reports from lesson summaries. EB178 lists every subject of the chosen
 * classes with its planned, given and missing periods. EB178b lists each recorded lesson of one
 * class with a running total per subject. Both share EB178's row type, table builder, report
 * header and Contagem, which shows a count either as periods or as hours from the class's minutes
 * per period. Each Listar returns null when its query finds no rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Dapper;
using InovarDal;
using InovarMais.Core.Shared;
using InovarMais.Reporting;
using Telerik.Reporting;

namespace InovarServices.EnsinoBasico.Impressao
{
    /// <summary>
    /// Cronograma (apenas disciplinas)
    /// </summary>
    public class EB178
    {
        public class Input
        {
            public DownloadContentType ContentType { get; set; }
            public string Id { get; set; }
            public List<int> TurmasId { get; set; }
            public bool CalculaContagemPelasHoras { get; set; }
        }

        /// <summary>
        /// Uma disciplina da turma, ou uma aula dada dela
        /// </summary>
        internal class Linha
        {
            public string Turma { get; set; }
            public int AnoLetivo { get; set; }
            public int MinutosTempo { get; set; }
            public string Disciplina { get; set; }
            public int TemposPrevistos { get; set; }
            public string Data { get; set; }
            public int Tempos { get; set; }
        }

        /// <summary>
        /// Formats hour counts with a comma as the decimal separator, as in 2,25.
        /// </summary>
        private static readonly NumberFormatInfo Virgula = new NumberFormatInfo { NumberDecimalSeparator = "," };

        public byte[] Listar(Input input)
        {
            List<Linha> linhas;
            using (var ligacao = Ligacao.Abrir())
            {
                // The subquery sums every summary of each subject-class pair and falls back to 0.
                // This means subjects with no lessons yet still appear with zero given. A null
                // TurmasId becomes an empty list so the IN clause still binds.
                linhas = ligacao.Query<Linha>(@"SELECT t.Ano || '.º ' || t.Nome AS Turma, t.AnoLetivo, t.MinutosTempo, d.Nome AS Disciplina, dt.TemposPrevistos,
                    (SELECT COALESCE(SUM(s.Tempos), 0) FROM Sumarios s WHERE s.Fk_DisciplinaTurma = dt.Pk_DisciplinaTurma) AS Tempos
                    FROM DisciplinasTurma dt JOIN Turmas t ON t.Pk_Turma = dt.Fk_Turma JOIN Disciplinas d ON d.Pk_Disciplina = dt.Fk_Disciplina
                    WHERE dt.Fk_Turma IN @turmas ORDER BY t.Ano, t.Nome, d.Nome", new { turmas = input.TurmasId ?? new List<int>() }).ToList();
            }
            // Callers must expect null here rather than an empty array.
            if (linhas.Count == 0)
            {
                return null;
            }

            var tabela = Tabela("Turma", "Disciplina", "Previstos", "Dados", "EmFalta");
            foreach (var l in linhas)
            {
                // EmFalta is planned minus given, so it goes negative when more was given than
                // planned. For example, 30 planned and 32 given give -2.
                tabela.Rows.Add(l.Turma, l.Disciplina, Contagem(l.TemposPrevistos, l.MinutosTempo, input.CalculaContagemPelasHoras),
                    Contagem(l.Tempos, l.MinutosTempo, input.CalculaContagemPelasHoras),
                    Contagem(l.TemposPrevistos - l.Tempos, l.MinutosTempo, input.CalculaContagemPelasHoras));
            }
            // The school year and row data come from the first row only. If classes of different
            // school years are requested together, the header shows the first one's year.
            return Relatorio("Cronograma (Apenas Disciplinas)", linhas[0], input.CalculaContagemPelasHoras, tabela).Exportar(input.ContentType);
        }

        /// <summary>
        /// Columns are added without a type, so each holds the text that Contagem produces.
        /// </summary>
        internal static DataTable Tabela(params string[] colunas)
        {
            var tabela = new DataTable();
            foreach (var coluna in colunas)
            {
                tabela.Columns.Add(coluna);
            }
            return tabela;
        }

        /// <summary>
        /// Adds only the school year of the given row and the unit in use (Horas or Tempos).
        /// Callers insert or append any further header fields.
        /// </summary>
        internal static Report Relatorio(string nome, Linha primeira, bool horas, DataTable tabela)
        {
            var report = new Report { Name = nome, DataSource = tabela };
            report.Items.Add(new TextBox { Name = "Ano letivo", Value = Culture.GetSchoolYear(primeira.AnoLetivo) });
            report.Items.Add(new TextBox { Name = "Contagem", Value = horas ? "Horas" : "Tempos" });
            return report;
        }

        /// <summary>
        /// Os tempos, ou as horas que fazem (tempos × minutos de cada tempo da turma ÷ 60)
        /// </summary>
        internal static string Contagem(int tempos, int minutosTempo, bool horas)
        {
            // Decimal division keeps fractions: 3 periods of 45 minutes give 135 / 60 = 2.25,
            // shown as 2,25. Two periods of 90 minutes give 3, shown as 3. The 0.## pattern drops
            // zero decimals and rounds to at most two places.
            return horas ? (tempos * minutosTempo / 60m).ToString("0.##", Virgula) : tempos.ToString();
        }

    }

    /// <summary>
    /// Cronograma de uma disciplina
    /// </summary>
    public class EB178b
    {
        public class Input
        {
            public DownloadContentType ContentType { get; set; }
            public string Id { get; set; }
            public int TurmaId { get; set; }
            public int DisciplinaId { get; set; }
            public int GrupoOpcaoDisciplinarId { get; set; }
            public bool Config_TodasAsDisciplinasDaTurma { get; set; }
            public bool CalculaContagemPelasHoras { get; set; }
        }

        public byte[] Listar(Input input)
        {
            List<EB178.Linha> aulas;
            using (var ligacao = Ligacao.Abrir())
            {
                // Dapper binds the Input properties by name. When Config_TodasAsDisciplinasDaTurma
                // is true, DisciplinaId is ignored and every subject of the class appears. A
                // GrupoOpcaoDisciplinarId of 0 turns off the group filter. Rows come grouped by
                // subject name, then by date, with the summary key breaking ties.
                aulas = ligacao.Query<EB178.Linha>(@"SELECT t.Ano || '.º ' || t.Nome AS Turma, t.AnoLetivo, t.MinutosTempo, d.Nome AS Disciplina, dt.TemposPrevistos,
                    strftime('%d/%m/%Y', s.Data) AS Data, s.Tempos
                    FROM Sumarios s JOIN DisciplinasTurma dt ON dt.Pk_DisciplinaTurma = s.Fk_DisciplinaTurma
                    JOIN Turmas t ON t.Pk_Turma = dt.Fk_Turma JOIN Disciplinas d ON d.Pk_Disciplina = dt.Fk_Disciplina
                    WHERE dt.Fk_Turma = @TurmaId AND (@Config_TodasAsDisciplinasDaTurma OR dt.Fk_Disciplina = @DisciplinaId)
                    AND (@GrupoOpcaoDisciplinarId = 0 OR s.Fk_GrupoOpcaoDisciplinar = @GrupoOpcaoDisciplinarId)
                    ORDER BY d.Nome, s.Data, s.Pk_Sumario", input).ToList();
            }
            if (aulas.Count == 0)
            {
                return null;
            }

            var tabela = EB178.Tabela("Data", "Disciplina", "Tempos", "Total", "EmFalta");
            var total = 0;
            for (var i = 0; i < aulas.Count; i++)
            {
                var a = aulas[i];
                // The running total restarts whenever the subject name differs from the previous
                // row, which depends on the ORDER BY grouping rows by subject. For example, rows
                // Math 2, Math 1, Physics 3 give totals 2, 3, 3. EmFalta then shows what remains
                // of the planned periods after each lesson.
                total = i > 0 && aulas[i - 1].Disciplina == a.Disciplina ? total + a.Tempos : a.Tempos;
                tabela.Rows.Add(a.Data, a.Disciplina, EB178.Contagem(a.Tempos, a.MinutosTempo, input.CalculaContagemPelasHoras),
                    EB178.Contagem(total, a.MinutosTempo, input.CalculaContagemPelasHoras),
                    EB178.Contagem(a.TemposPrevistos - total, a.MinutosTempo, input.CalculaContagemPelasHoras));
            }
            var report = EB178.Relatorio("Cronograma", aulas[0], input.CalculaContagemPelasHoras, tabela);
            // Inserting at index 0 puts the class name ahead of the shared school year and unit
            // fields.
            report.Items.Insert(0, new TextBox { Name = "Turma", Value = aulas[0].Turma });
            return report.Exportar(input.ContentType);
        }
    }
}
