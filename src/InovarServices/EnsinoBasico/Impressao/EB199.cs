/*
 * Builds the minutes report of a meeting with parents and guardians. Imprime adds the header text
 * from its Input and the meeting record as named text boxes, in a fixed order. It then adds the
 * optional attachments, print time and footer, and binds the list of guardians present. It returns
 * the Report itself, so exporting is left to the caller.
 */
using System;
using InovarDal;
using InovarMais.Core.Shared;
using InovarServices.DALDTOs;
using InovarServices.GLOBAL_;
using Telerik.Reporting;

namespace InovarServices.EnsinoBasico.Impressao
{
    /// <summary>
    /// Ata de reunião com os encarregados de educação
    /// </summary>
    public class EB199
    {
        public class Input
        {
            public DTOReuniaoEncarregadoEducacao dtoReuniao { get; set; }
            public string AnoLectivo { get; set; }
            public int fkTurma { get; set; }
            public string Periodo { get; set; }
            public string Curso { get; set; }
            public string DiretorTurma { get; set; }
            public string CargoDireccao { get; set; }
            public string Turma { get; set; }
            public bool usaNumeroProcesso { get; set; }
            public bool ordenarAlfab { get; set; }
            public bool SemNumeracao { get; set; }
            public bool Com_pag_antes_assuntos_deliberados { get; set; }
            public bool MostraRodape { get; set; }
            public bool ComAnexos { get; set; }
            public bool ComDataImpressao { get; set; }
            public bool NomeReduzidoAlunos { get; set; }
            public DownloadContentType Formato { get; set; }
        }

        public Report Imprime(Input input)
        {
            var reuniao = input.dtoReuniao;
            var report = new Report { Name = "Ata de reunião com os encarregados de educação" };
            Campo(report, "Ano letivo", input.AnoLectivo);
            Campo(report, "Período", input.Periodo);
            Campo(report, "Turma", input.Turma);
            Campo(report, "Curso", input.Curso);
            Campo(report, "Diretor de turma", input.DiretorTurma);
            Campo(report, "Cargo da direção", input.CargoDireccao);
            Campo(report, "Data", reuniao.Data.ToString("dd/MM/yyyy"));
            Campo(report, "Hora", reuniao.Hora);
            Campo(report, "Local", reuniao.Local);
            Campo(report, "Ordem de trabalhos", reuniao.OrdemTrabalhos);
            // Campo returns its text box, so the page break before the deliberated matters can be
            // set in the same statement.
            Campo(report, "Assuntos tratados e deliberados", reuniao.Acta).PageBreakBefore = input.Com_pag_antes_assuntos_deliberados;
            if (input.ComAnexos)
            {
                Campo(report, "Anexos", reuniao.Anexos);
            }
            if (input.ComDataImpressao)
            {
                Campo(report, "Impresso em", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
            }
            if (input.MostraRodape)
            {
                // The footer always reads school 1, whatever the class. It joins the school's
                // address, phone and email.
                var escola = new EscolaService().TryGetDadosEscola(1);
                Campo(report, "Rodapé", escola.Morada + " - Tel. " + escola.Telefone + " - " + escola.Email);
            }
            // An empty heading box added last, just before the bound attendance rows.
            Campo(report, "Encarregados de educação presentes", "");

            // The number column shows the process number when usaNumeroProcesso is set, otherwise
            // the class number. With ordenarAlfab, rows sort by name and then number. Without it,
            // the CASE yields null for every row, so rows sort by number alone.
            report.DataSource = Ligacao.Tabela(@"SELECT CASE WHEN @usaNumeroProcesso THEN a.NumeroProcesso ELSE a.Numero END AS Numero, a.Nome AS Aluno, p.EncarregadoEducacao
                    FROM PresencasReuniaoEE p JOIN Alunos a ON a.Pk_Aluno = p.Fk_Aluno WHERE p.Fk_Reuniao = @id
                    ORDER BY CASE WHEN @ordenarAlfab THEN a.Nome END, Numero",
                new { id = reuniao.Pk_Reuniao, input.usaNumeroProcesso, input.ordenarAlfab });
            return report;
        }

        private static TextBox Campo(Report report, string nome, string valor)
        {
            // A null value becomes empty text, so a missing field still gets its box.
            var campo = new TextBox { Name = nome, Value = valor ?? "" };
            report.Items.Add(campo);
            return campo;
        }
    }
}
