/*
 * Builds the activity agenda report for a set of classes: either all classes of an application in
 * a school year, or a given list. Both public entry points end in Gerar. Gerar settles the date
 * range, adds the month or period header, queries the agenda activities of those classes in that
 * range and exports the report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using InovarDal;
using InovarMais.Core.Shared;
using InovarMais.Reporting;
using Telerik.Reporting;

namespace InovarServices.EnsinoBasico.Impressao
{
    /// <summary>
    /// Agenda de atividades
    /// </summary>
    public class EB188
    {
        /// <summary>
        /// Vista por escola: as turmas da aplicação no ano letivo
        /// </summary>
        public byte[] GenerateReportEscola(int anoLetivo, int app, int mesNumero, string mesDesignacao, int anoCivilDoMes, DateTime dataInicio,
            DateTime dataTermo, bool comHorario, bool horaInicioHoraTermo, DownloadContentType formato)
        {
            List<int> idsTurmas;
            using (var ligacao = Ligacao.Abrir())
            {
                idsTurmas = ligacao.Query<int>("SELECT Pk_Turma FROM Turmas WHERE Aplicacao = @app AND AnoLetivo = @anoLetivo", new { app, anoLetivo }).ToList();
            }
            return Gerar(idsTurmas, mesNumero, mesDesignacao, anoCivilDoMes, dataInicio, dataTermo, comHorario, horaInicioHoraTermo, formato);
        }

        public byte[] GenerateReport(List<int> idsTurmas, int app, int mesNumero, string mesDesignacao, int anoCivilDoMes, DateTime dataInicio,
            DateTime dataTermo, bool comHorario, bool horaInicioHoraTermo, DownloadContentType formato)
        {
            return Gerar(idsTurmas, mesNumero, mesDesignacao, anoCivilDoMes, dataInicio, dataTermo, comHorario, horaInicioHoraTermo, formato);
        }

        /// <summary>
        /// As atividades das turmas nos dias pedidos (o mês, quando mesNumero > 0), por data; sem atividades, a agenda sem linhas
        /// </summary>
        private static byte[] Gerar(List<int> idsTurmas, int mesNumero, string mesDesignacao, int anoCivilDoMes, DateTime dataInicio,
            DateTime dataTermo, bool comHorario, bool horaInicioHoraTermo, DownloadContentType formato)
        {
            var report = new Report { Name = "Agenda de atividades" };
            if (mesNumero > 0)
            {
                // A positive mesNumero replaces both given dates with the whole calendar month of
                // anoCivilDoMes. For example, month 2 of a leap year runs from day 1 to day 29,
                // because AddMonths(1).AddDays(-1) lands on the month's last day.
                dataInicio = new DateTime(anoCivilDoMes, mesNumero, 1);
                dataTermo = dataInicio.AddMonths(1).AddDays(-1);
                report.Items.Add(new TextBox { Name = "Mês", Value = mesDesignacao });
            }
            else
            {
                report.Items.Add(new TextBox { Name = "Período", Value = "De " + dataInicio.ToString("dd/MM/yyyy") + " a " + dataTermo.ToString("dd/MM/yyyy") });
            }

            // The time column depends on the flags. It is left out when comHorario is false, shows
            // clock times when horaInicioHoraTermo is true, and shows period numbers otherwise.
            // Each non-empty choice ends in a comma and space so it fits in front of the Turma
            // column.
            var horario = !comHorario ? ""
                : horaInicioHoraTermo ? "a.HoraInicio || ' - ' || a.HoraFim AS Horario, "
                : "a.TempoInicio || '.º - ' || a.TempoFim || '.º tempo' AS Horario, ";
            // Only the fixed fragment above is spliced into the SQL; the classes and dates are
            // bound as parameters. A null list becomes empty, which yields an agenda with no rows.
            // Rows are ordered by date, then by starting period, then by class.
            report.DataSource = Ligacao.Tabela(@"SELECT strftime('%d/%m/%Y', a.Data) AS Data, " + horario + @"t.Ano || '.º ' || t.Nome AS Turma,
                    d.Nome AS Disciplina, a.Descricao
                    FROM AtividadesAgenda a JOIN Turmas t ON t.Pk_Turma = a.Fk_Turma JOIN Disciplinas d ON d.Pk_Disciplina = a.Fk_Disciplina
                    WHERE a.Fk_Turma IN @idsTurmas AND date(a.Data) BETWEEN @inicio AND @fim ORDER BY date(a.Data), a.TempoInicio, t.Ano, t.Nome",
                new { idsTurmas = idsTurmas ?? new List<int>(), inicio = dataInicio.ToString("yyyy-MM-dd"), fim = dataTermo.ToString("yyyy-MM-dd") });

            // Any format other than EXCEL produces a PDF.
            return formato == DownloadContentType.EXCEL ? report.ToExcel97(false) : report.ToPDF();
        }
    }
}
