/*
 * Builds the report of teacher absences within a date range. Listar queries the absences joined to
 * teacher, class and subject, and returns an empty array when none match. Otherwise it binds a
 * report to the result table, adds the model id and period text boxes, then the optional print
 * time and school footer. It then exports the report in the requested format.
 */
using System;
using InovarDal;
using InovarMais.Core.Shared;
using InovarMais.Reporting;
using InovarServices.GLOBAL_;
using Telerik.Reporting;

namespace InovarServices.EnsinoBasico.Impressao
{
    /// <summary>
    /// Relação de faltas de docente
    /// </summary>
    public class EB174
    {
        public class Input
        {
            public DateTime Begin { get; set; }
            public DateTime Finish { get; set; }
            public DownloadContentType ContentType { get; set; }
            public string Id { get; set; }
        }

        /// <summary>
        /// As faltas dos docentes entre as duas datas (inclusive), por docente e data; vazio quando não há nenhuma
        /// </summary>
        public byte[] Listar(Input input, bool comRodape, int idEscola, bool comDataImpressao)
        {
            // Both bounds are sent as yyyy-MM-dd text and compared through date(), so any time
            // part is ignored and both end days count. For example, Begin 01/03 and Finish 31/03
            // include the absences dated 31/03. Rows are grouped by teacher name, then ordered by
            // date.
            var faltas = Ligacao.Tabela(@"SELECT p.Nome AS Professor, strftime('%d/%m/%Y', f.Data) AS Data, t.Ano || '.º ' || t.Nome AS Turma,
                    d.Nome AS Disciplina, f.Tempos, CASE WHEN f.Justificada THEN 'Justificada' ELSE 'Injustificada' END AS Justificada
                    FROM FaltasDocentes f JOIN Professores p ON p.Pk_Professor = f.Fk_Professor JOIN Turmas t ON t.Pk_Turma = f.Fk_Turma
                    JOIN Disciplinas d ON d.Pk_Disciplina = f.Fk_Disciplina
                    WHERE date(f.Data) BETWEEN @inicio AND @fim ORDER BY p.Nome, date(f.Data)",
                new { inicio = input.Begin.ToString("yyyy-MM-dd"), fim = input.Finish.ToString("yyyy-MM-dd") });
            // An empty array, not null, is how this report signals that nothing matched.
            if (faltas.Rows.Count == 0)
            {
                return new byte[0];
            }

            var report = new Report { Name = "Relação de faltas de docente", DataSource = faltas };
            report.Items.Add(new TextBox { Name = "Modelo", Value = input.Id });
            report.Items.Add(new TextBox { Name = "Período", Value = "De " + input.Begin.ToString("dd/MM/yyyy") + " a " + input.Finish.ToString("dd/MM/yyyy") });
            if (comDataImpressao)
            {
                report.Items.Add(new TextBox { Name = "Impresso em", Value = DateTime.Now.ToString("dd/MM/yyyy HH:mm") });
            }
            if (comRodape)
            {
                // The footer uses the idEscola argument and joins the school name and address with
                // a dash.
                var escola = new EscolaService().TryGetDadosEscola(idEscola);
                report.Items.Add(new TextBox { Name = "Rodapé", Value = escola.NomeEscola + " - " + escola.Morada });
            }

            return report.Exportar(input.ContentType);
        }
    }
}
