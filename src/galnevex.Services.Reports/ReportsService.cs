/*
 * Lists the reports available for a menu and prints a chosen one. GetReports maps a menu key to a
 * fixed set of IReportPrinter instances and turns each into a ReportDefinition whose
 * ReportClassName is the printer's full type name. GetReport later takes that name back, finds the
 * type in this assembly by reflection, creates an instance and calls Print. CheckCanPrint
 * validates the required fields a report declares through Campos, and the other helpers resolve a
 * certified report title and the school-year text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galnevex.Services.Reports.Reports;
using galnevex.Services.Responses;

namespace galnevex.Services.Reports
{
    public class ReportsService
    {
        public static Result<FileModel> GetReport(ReportPrintModel model)
        {
            if (model == null)
            {
                return Result<FileModel>.FromError("Não foi possível gerar o relatório.");
            }

            // The comparison ignores case, and the first type whose FullName matches is used. An
            // unknown name leads to the "No report" error.
            var report = typeof(ReportsService).Assembly.GetTypes()
                .FirstOrDefault(x => x.FullName.Equals(model.ReportClassName, StringComparison.OrdinalIgnoreCase));

            if (report == null)
            {
                return Result<FileModel>.FromError("No report");
            }

            // The type needs a public parameterless constructor and must implement IReportPrinter;
            // otherwise this line throws instead of returning an error result.
            var impressora = (IReportPrinter)Activator.CreateInstance(report);
            var resultado = impressora.Print(model);
            // A successful print that yields a zero-length file is still reported as an error,
            // with the printer's message. Value is read only when Ok is true, because the || check
            // stops at the first true test.
            if (!resultado.Ok || resultado.Value.File.Length == 0)
            {
                return Result<FileModel>.FromError(resultado.Message);
            }
            return Result<FileModel>.FromOk(resultado.Value);
        }
        /// <summary>
        /// param must not be null. A blank Menu is an error, while an unrecognised menu returns Ok
        /// with an empty list.
        /// </summary>
        public static Result<List<ReportDefinition>> GetReports(ReportMenuParameters param, ReportUser user)
        {
            if (string.IsNullOrWhiteSpace(param.Menu))
            {
                return Result<List<ReportDefinition>>.FromError("Não foi possível gerar os relatórios.");
            }
            var found = new List<IReportPrinter>();

            // Menu keys are exact, case-sensitive strings. The Turmas and Sumarios cronograma
            // menus yield the same printers: the EB178 pair for Basico and the P105 trio for
            // Profissional.
            if (param.Menu == "Turmas_Atas_CT")
            {
                found.AddRange(new List<IReportPrinter> { new EB111(), new EB111b() });
            }
            else if (param.Menu == "Turmas_Atas_EE")
                {
                    found.Add(new EB199());
            }else if (param.Menu == "Docentes_Faltas")
                    {
                        found.Add(new EB174());
            }else if (param.Menu == "Avaliacoes_Agenda")
                        {
                            found.Add(new EB188());
            }else if (param.Menu == "Turmas_Cronograma_Basico")
                        {
                            found.AddRange(new List<IReportPrinter> { new EB178(), new EB178b() });
            }else if (param.Menu == "Turmas_Cronograma_Profissional")
                            {
                                found.AddRange(new List<IReportPrinter> { new P105(), new P105A(), new P105B() });
            }else if (param.Menu == "Sumarios_Cronograma_Basico")
                            {
                                found.AddRange(new List<IReportPrinter> { new EB178(), new EB178b() });
            }else if (param.Menu == "Sumarios_Cronograma_Profissional")
                            {
                                found.AddRange(new List<IReportPrinter> { new P105(), new P105A(), new P105B() });
            }
            return Result<List<ReportDefinition>>.FromOk(found
                .Select(x => ToDefinition(x, param, user)).ToList());
 
        }
/// <summary>
/// The method is generic only in its signature; rep must implement IReportPrinter or the cast
/// throws. ReportClassName comes from the runtime type, so GetReport can find and recreate the same
/// class.
/// </summary>
public static ReportDefinition ToDefinition<T>(T rep, ReportMenuParameters param,ReportUser user)
        {
            var impressora = (IReportPrinter)rep;
            return new ReportDefinition() 
            { 
                NomeExtenso = impressora.Nome,
                NomeReduzido = impressora.NomeReduzido,
                ReportClassName = rep.GetType().FullName,
                Opcoes = impressora.Opcoes(user, param),
                Campos = impressora.Campos()
            };
         }
        
/// <summary>
/// Uses the certified title stored for the menu when there is one; a null, empty or whitespace
/// result falls back to buttontext.
/// </summary>
public static string DevolveNomeRelatorioComCertificacao(string nomeMenu, string buttontext)
        {
            var botaoImpressaoService = new InovarServices.EnsinoBasico.BotaoImpressaoService();
            var certified = botaoImpressaoService.Get_ButtonCertified(nomeMenu);
            if (!string.IsNullOrWhiteSpace(certified))
            {
                return certified;
            }
            return buttontext;    
        }
        public static string GetAnoLetivoTexto(int anoLetivo)
        {
            return InovarServices.Culture.GetSchoolYear(anoLetivo);
        }
        
        /// <summary>
        /// Checks campos in order and returns the first failure, so only one message is reported
        /// even when several fields are missing; model.Options must not be null. Example: campos
        /// [Turma, Disciplina] with IdsTurmas [7] and IdDisciplina 0 passes the Turma check and
        /// fails with the subject message.
        /// </summary>
        public static Result CheckCanPrint(ReportPrintModel model, List<ReportCamposObrigatoriosEnum> campos)
        {
            int idTurma = 0;
            // Only the first class id is checked; a null or empty list leaves idTurma at 0.
            if (model.Options.IdsTurmas!=null && model.Options.IdsTurmas.Count > 0) idTurma = model.Options.IdsTurmas[0];
                
            foreach (var c in campos)
            {
                // Any required-field value without a case here passes without a check.
                switch (c)
                {
                    case ReportCamposObrigatoriosEnum.Turma:
                        if (idTurma == 0)
                        {
                            return Result.FromError("Não selecionou a turma.");
                        }
                        break;

                    case ReportCamposObrigatoriosEnum.Disciplina:
                        if (model.Options.IdDisciplina == 0)
                        {
                            return Result.FromError("Não selecionou a disciplina.");
                        }
                        break;
                    case ReportCamposObrigatoriosEnum.Convocatoria:
                        if (model.Options.IdAta == 0)
                        {
                            return Result.FromError("Não selecionou uma convocatória.");
                        }

                        break;
                }
            }
            return Result.FromOk();
        }
    }
}
