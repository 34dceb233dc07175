/*
 * Produces three schedule PDF reports for a class: P105 for one discipline's modules, P105A with
 * one P105-layout page per discipline, and P105B with a single summary table of all disciplines.
 * Each Print validates the required fields with ReportsService.CheckCanPrint, takes the first
 * selected class id, loads the configuration and the period-1 start date, and fetches schedule
 * rows from ModuloService. P105A and P105B call P105's internal static helpers for the start date
 * and formula value, and P105A also reuses its header and module-table builders. Each Print adds
 * its pages, if any, to the inherited document before PublishWithFileName, and returns an error
 * when the published bytes are null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galnevex.Services.Responses;
using InovarMais.Core.Shared;
using InovarProfissionalDAL.DAL;
using InovarProfissionalDAL.DALDTOs;
using InovarServices.GLOBAL_.Profissional;
using CursoService = InovarProfissionalDAL.DAL.CursoService;
using ProfessorService = InovarProfissionalDAL.DAL.ProfessorService;
using TurmaService = InovarProfissionalDAL.DAL.TurmaService;
using UtilService = InovarProfissionalDAL.DAL.UtilService;

namespace galnevex.Services.Reports.Reports
{
    /// <summary>
    /// Single-discipline schedule; its internal static helpers are also called by P105A and P105B,
    /// so changing them changes all three reports.
    /// </summary>
    public class P105 : ReportTelerik, IReportPrinter
    {
        public string Nome => "Cronograma";
        public string NomeReduzido { get; set; }

        public P105()
        {
            // Set once from ToString() and the report code; Print uses it both as the publish name
            // and, with ".pdf" appended, as the returned file name.
            NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "P105");
        }
        
        /// <summary>
        /// Offers the lessons-to-create option only when both user and menu parameters are given; a
        /// null in either yields an empty list rather than an exception.
        /// </summary>
        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            if (user == null || param == null)
                return new List<ReportOptionEnum>();

            return new List<ReportOptionEnum> { ReportOptionEnum.MostraAulasCriar };
        }

        /// <summary>
        /// Required inputs checked by CheckCanPrint: both a class and a discipline must be chosen.
        /// </summary>
        public List<ReportCamposObrigatoriosEnum> Campos() => new List<ReportCamposObrigatoriosEnum> { ReportCamposObrigatoriosEnum.Turma, ReportCamposObrigatoriosEnum.Disciplina };

        public Result<FileModel> Print(ReportPrintModel model)
        {
            // Validation runs before any query or rendering, and its message is returned unchanged
            // as the error.
            var canPrint = ReportsService.CheckCanPrint(model, Campos());

            if (!canPrint.Ok)
                return Result<FileModel>.FromError(canPrint.Message);

            // Only the first selected class is reported; a null or empty selection falls back to
            // id 0.
            var turmaId = (model.Options.IdsTurmas != null && model.Options.IdsTurmas.Count > 0) ? model.Options.IdsTurmas[0] : 0;
            var config = ProfisionalService.GetConfig(1);
            var inicio = GetDataInicio1Periodo(model.Options.AnoLetivo);
            var horas = GetValorFormula(turmaId);

            var professoresDisciplina = new List<int>();

            // Usar os professores selecionados, ou todos os professores da turma/disciplina
            if (model.Options.IdsProfessores != null && model.Options.IdsProfessores.Any())
            {
                // The caller's list is used as is, not copied. Otherwise the active teacher
                // assignments for the curricular offer are collected and Distinct removes repeats,
                // so a teacher on several active rows is listed once.
                professoresDisciplina = model.Options.IdsProfessores;
            }
            else
            {
                // Busca todos os professores por turma/disciplina
                professoresDisciplina = new ProfessorService().DaListaProfessoresTurmaDisciplina(model.Options.IdOfertaCurricular)
                                                              .Where(x => x.Activo)
                                                              .Select(x => x.FK_Professor)
                                                              .Distinct()
                                                              .ToList();
            }

            // Modules are filtered by class, shift, teacher list and discipline, starting from the
            // period-1 date, with the same configuration flag that switches the legends between
            // hours and periods. A null or empty result stops with an error before any page is
            // added.
            var modulos = new ModuloService().DaCronogramaModulos(turmaId, 0, model.Options.IdOfertaTurno, professoresDisciplina, model.Options.IdDisciplina, inicio, config.SumariosPorHoraInicioFim);
            if (modulos == null || !modulos.Any())
                return Result<FileModel>.FromError("Não existem módulos para a disciplina selecionada.");

            // Only the values of the returned name map are used, joined with "; ": two teachers
            // named A and B give "A; B". A null map gives an empty teacher string.
            var hashProf = InovarServices.EnsinoBasico.UtilService.HashNomesProfessores(professoresDisciplina);
            var profs    = hashProf == null ? "" : string.Join("; ", hashProf.Values);

            // The same teacher string goes into the header and into every table row.
            var cons  = BuildConstrutor(turmaId, model.Options.AnoLetivo, profs, model.Options.Disciplina, config.SumariosPorHoraInicioFim, config.AnoCurricular123, "Mod. P105");
            var table = BuildDataTable(modulos, model.Options.Disciplina, profs);

            // The table is attached with AddSource, SetToReport is called, and only then is the
            // report added as a PDF page ahead of publishing.
            var report = new Relatorios.Profissional.P105(cons, model.Options.MostraAulasCriar);
            report.AddSource(table);
            report.SetToReport();

            AddPage(report, DownloadContentType.PDF);

            var formato  = DownloadContentType.PDF;
            var extensao = ".pdf";
            // Format and extension are passed by ref, so they must be local variables rather than
            // literals; a null or zero-length result is reported as nothing to print.
            var file = PublishWithFileName(ref formato, ref extensao, NomeReduzido);
            if (file == null || file.Length == 0)
                return Result<FileModel>.FromError("Não existem registos para imprimir.");

            return Result<FileModel>.FromOk(new FileModel
                                            {
                                                    File     = file,
                                                    FileName = NomeReduzido + ".pdf"
                                            });
        }

        /// <summary>
        /// Builds the page header shared by P105 and P105A from class lookups and the given values.
        /// </summary>
        internal static Relatorios.Profissional.P105.Construtor BuildConstrutor(int turmaId, int anoLetivo, string professores, string disciplina, bool sumariosPorHora, bool anoCurricular123, string nomeMod)
        {
            var cursoService = new CursoService();
            var turmaService = new TurmaService();
            // AnoLetivo renders a year N as "N/N+1". Docente first removes "\r\n" pairs and then
            // any lone "\n", so "A;\r\nB" becomes "A;B", while a lone "\r" stays. Null teacher or
            // discipline becomes "". Each legend has a line break between its two words and uses
            // the HORAS wording when sumariosPorHora is true, TEMPOS otherwise.
            return new Relatorios.Profissional.P105.Construtor
                   {
                           NomeCurso            = cursoService.DaNomeCursoPelaTurma(turmaId),
                           AnoInicioFim         = turmaService.DaAnoInicioFimCurso(turmaId),
                           NomeTurma            = turmaService.DaNomeDaTurma(turmaId, anoCurricular123),
                           AnoLetivo            = anoLetivo + "/" + (anoLetivo + 1),
                           Docente              = (professores ?? "").Replace("\r\n", "").Replace("\n", ""),
                           Disciplina           = disciplina ?? "",
                           LegendaTemposCurriculares = sumariosPorHora ? "HORAS\r\nCURRICULARES" : "TEMPOS\r\nCURRICULARES",
                           LegendaTemposDados = sumariosPorHora ? "HORAS\r\nDADAS" : "TEMPOS\r\nDADOS",
                           LegendaTemposFaltam = sumariosPorHora ? "HORAS\r\nFALTAM" : "TEMPOS\r\nFALTAM",
                           NomeMod = nomeMod
                   };
        }

        /// <summary>
        /// Builds the module grid with ten string columns. Rows.Add below fills them by position,
        /// so the column order and the argument order must be changed together.
        /// </summary>
        internal static System.Data.DataTable BuildDataTable(List<DTOCronogramaModulo> modulos, string disciplina, string docente)
        {
            var table = new System.Data.DataTable();
            table.Columns.Add("NumOrdem", typeof(string));
            table.Columns.Add("Modulo", typeof(string));
            table.Columns.Add("TemposCurriculares", typeof(string));
            table.Columns.Add("TemposDados", typeof(string));
            table.Columns.Add("TemposFalta", typeof(string));
            table.Columns.Add("DataInicio", typeof(string));
            table.Columns.Add("DataFim", typeof(string));
            table.Columns.Add("AulasCriar", typeof(string));
            table.Columns.Add("Disciplina", typeof(string));
            table.Columns.Add("Docente", typeof(string));

            foreach (var item in modulos)
            {
                // A module flagged as having more periods after its end date shows that count, for
                // example "4"; otherwise the cell holds "--".
                var aulasCriar = item._TemMaisTemposAposDataFim ? item._QuantosTemposFaltamAposDataFim.ToString() : "--";
                table.Rows.Add(
                               item.Numero_Ordem,
                               item.Nome_Modulo,
                               item.Tempos_Curriculares.ToString(),
                               item.Tempos_Leccionados.ToString(),
                               item.Tempos_Faltam.ToString(),
                               item.Data_Inicio,
                               item.Data_Conclusao,
                               aulasCriar,
                               disciplina,
                               docente
                              );
            }

            // Commits the added rows, so the table reaches the report with no pending row changes.
            table.AcceptChanges();
            return table;
        }

        /// <summary>
        /// Builds the lookup through UtilService, then resolves the value for the given class from
        /// it, passing 50 as the last argument; an id of 0 is passed through unchanged.
        /// </summary>
        internal static double GetValorFormula(int turmaId)
        {
            var utilService    = new UtilService();
            var dictMinutos    = utilService.ConstroiValorFormulaParaMinutosTempoLectivo(1, "");
            return utilService.DaValorFormulaParaMinutosTempoLectivo(turmaId, dictMinutos, 50d);
        }

        internal static string GetDataInicio1Periodo(int anoLetivo)
        {
            // Asks for the minimum and maximum dates of period 1 in the year and uses the first
            // date returned.
            var datasPeriodos = new InovarProfissionalDAL.DAL.AnoLectivoService().DaDataMinimaMaximaPeriodos(new List<int> { 1 }, anoLetivo);
            if (datasPeriodos == null || datasPeriodos.Count == 0)
                return new DateTime(anoLetivo, 9, 1).ToShortDateString();
            // The string follows the current culture's short date pattern and is passed as is to
            // ModuloService.
            return datasPeriodos[0].ToShortDateString();
        }
    }

    /// <summary>
    /// One P105-layout page per discipline of the class, each with that discipline's teachers and
    /// name in its header.
    /// </summary>
    public class P105A : ReportTelerik, IReportPrinter
    {
        public string Nome => "Cronograma (Todas Disciplinas)";
        public string NomeReduzido { get; set; }

        public P105A()
        {
            NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "P105a");
        }

        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            if (user == null || param == null)
                return new List<ReportOptionEnum>();
            return new List<ReportOptionEnum> { ReportOptionEnum.MostraAulasCriar };
        }

        /// <summary>
        /// Only a class is required here, because every discipline of the class is printed.
        /// </summary>
        public List<ReportCamposObrigatoriosEnum> Campos() => new List<ReportCamposObrigatoriosEnum> { ReportCamposObrigatoriosEnum.Turma };

        public Result<FileModel> Print(ReportPrintModel model)
        {
            var canPrint = ReportsService.CheckCanPrint(model, Campos());
            if (!canPrint.Ok)
                return Result<FileModel>.FromError(canPrint.Message);

            var turmaId  = (model.Options.IdsTurmas != null && model.Options.IdsTurmas.Count > 0) ? model.Options.IdsTurmas[0] : 0;
            var config   = ProfisionalService.GetConfig(1);
            var service  = new ModuloService();
            var inicio   = P105.GetDataInicio1Periodo(model.Options.AnoLetivo);
            var horas    = P105.GetValorFormula(turmaId);

            // Disciplines come back with their module lists attached; a null or empty result
            // returns an error before any page is added.
            var disciplinas = service.DaCronogramaDisciplinas(turmaId, 1, model.Options.AnoLetivo, horas, inicio, config.SumariosPorHoraInicioFim);
            if (disciplinas == null || disciplinas.Count == 0)
                return Result<FileModel>.FromError("Não existem dados para imprimir.");

            foreach (var disc in disciplinas)
            {
                // A discipline without modules is skipped and adds no page, so a class whose
                // disciplines all lack modules reaches publishing with no pages added.
                if (disc.Lista_Modulos == null || disc.Lista_Modulos.Count == 0)
                    continue;
                var cons  = P105.BuildConstrutor(turmaId, model.Options.AnoLetivo, disc.Professores_Turma, disc.Nome_Disciplina, config.SumariosPorHoraInicioFim, config.AnoCurricular123, "Mod. P105a");
                // Row Disciplina and Docente cells are left empty, while the header built above
                // carries the per-discipline values.
                var table = P105.BuildDataTable(disc.Lista_Modulos, "", "");
                var report = new Relatorios.Profissional.P105(cons, model.Options.MostraAulasCriar);
                report.AddSource(table);
                report.SetToReport();
                AddPage(report, DownloadContentType.PDF);
            }

            var formato  = DownloadContentType.PDF;
            var extensao = ".pdf";
            var file = PublishWithFileName(ref formato, ref extensao, NomeReduzido);
            if (file == null || file.Length == 0)
                return Result<FileModel>.FromError("Não existem registos para imprimir.");
            return Result<FileModel>.FromOk(new FileModel { File = file, FileName = NomeReduzido + ".pdf" });
        }
    }

    /// <summary>
    /// Single summary page with one row per discipline, using a separate report class whose header
    /// has no teacher or discipline field.
    /// </summary>
    public class P105B : ReportTelerik, IReportPrinter
    {
        public string Nome => "Cronograma (Apenas Disciplinas)";
        public string NomeReduzido { get; set; }

        public P105B()
        {
            NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "P105b");
        }

        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            if (user == null || param == null)
                return new List<ReportOptionEnum>();
            return new List<ReportOptionEnum> { ReportOptionEnum.MostraAulasCriar };
        }

        public List<ReportCamposObrigatoriosEnum> Campos() => new List<ReportCamposObrigatoriosEnum> { ReportCamposObrigatoriosEnum.Turma };

        public Result<FileModel> Print(ReportPrintModel model)
        {
            var canPrint = ReportsService.CheckCanPrint(model, Campos());
            if (!canPrint.Ok)
                return Result<FileModel>.FromError(canPrint.Message);

            var turmaId     = (model.Options.IdsTurmas != null && model.Options.IdsTurmas.Count > 0) ? model.Options.IdsTurmas[0] : 0;
            var config      = ProfisionalService.GetConfig(1);
            var service     = new ModuloService();
            var inicio      = P105.GetDataInicio1Periodo(model.Options.AnoLetivo);
            var horas       = P105.GetValorFormula(turmaId);

            var disciplinas = service.DaCronogramaDisciplinas(turmaId, 1, model.Options.AnoLetivo, horas, inicio, config.SumariosPorHoraInicioFim);
            if (disciplinas == null || disciplinas.Count == 0)
                return Result<FileModel>.FromError("Não existem dados para imprimir.");

            var turmaService= new TurmaService();
            var cursoService= new CursoService();

            // Same header values and legend rules as P105.BuildConstrutor, minus teacher and
            // discipline.
            var cons = new Relatorios.Profissional.P105_CronogramaDisciplinas.Construtor
                       {
                               NomeCurso            = cursoService.DaNomeCursoPelaTurma(turmaId),
                               AnoInicioFim         = turmaService.DaAnoInicioFimCurso(turmaId),
                               NomeTurma            = turmaService.DaNomeDaTurma(turmaId, config.AnoCurricular123),
                               AnoLetivo            = model.Options.AnoLetivo + "/" + (model.Options.AnoLetivo + 1),
                               LegendaTemposCurriculares = config.SumariosPorHoraInicioFim ? "HORAS\r\nCURRICULARES" : "TEMPOS\r\nCURRICULARES",
                               LegendaTemposDados = config.SumariosPorHoraInicioFim ? "HORAS\r\nDADAS" : "TEMPOS\r\nDADOS",
                               LegendaTemposFaltam = config.SumariosPorHoraInicioFim ? "HORAS\r\nFALTAM" : "TEMPOS\r\nFALTAM",
                               NomeMod = "Mod. P105b"
                       };

            // Same ten columns as BuildDataTable, filled by position below; the discipline name
            // goes into both the Modulo and the Disciplina cell.
            var tablePrincipal = new System.Data.DataTable();
            tablePrincipal.Columns.Add("NumOrdem", typeof(string));
            tablePrincipal.Columns.Add("Modulo", typeof(string));
            tablePrincipal.Columns.Add("TemposCurriculares", typeof(string));
            tablePrincipal.Columns.Add("TemposDados", typeof(string));
            tablePrincipal.Columns.Add("TemposFalta", typeof(string));
            tablePrincipal.Columns.Add("DataInicio", typeof(string));
            tablePrincipal.Columns.Add("DataFim", typeof(string));
            tablePrincipal.Columns.Add("AulasCriar", typeof(string));
            tablePrincipal.Columns.Add("Disciplina", typeof(string));
            tablePrincipal.Columns.Add("Docente", typeof(string));

            foreach (var disc in disciplinas)
            {
                // Takes the count from the first module flagged with periods after its end date
                // and stops: flags false, true with 2, then true with 5 give "2". A null list or
                // no flagged module leaves "--".
                var aulasCriar = "--";
                if (disc.Lista_Modulos != null)
                {
                    foreach (var mod in disc.Lista_Modulos)
                    {
                        if (mod._TemMaisTemposAposDataFim)
                        {
                            aulasCriar = mod._QuantosTemposFaltamAposDataFim.ToString();
                            break;
                        }
                    }
                }
                // Line breaks are removed as in BuildConstrutor, then the text is proper-cased
                // with the DAL UtilService named by the alias, not the EnsinoBasico one.
                var docente = UtilService.ToProperCase((disc.Professores_Turma ?? "").Replace("\r\n", "").Replace("\n", ""));
                tablePrincipal.Rows.Add(
                                       docente,
                                       disc.Nome_Disciplina,
                                       disc.Tempos_Curriculares.ToString(),
                                       disc.Tempos_Dados.ToString(),
                                       disc.Tempos_Faltam.ToString(),
                                       disc.Data_Inicio,
                                       disc.Data_Fim,
                                       aulasCriar,
                                       disc.Nome_Disciplina,
                                       docente
                                      );
            }
            // Rows are committed and the single page is added only after every discipline has been
            // processed.
            tablePrincipal.AcceptChanges();

            var report = new Relatorios.Profissional.P105_CronogramaDisciplinas.Relatorio(cons, model.Options.MostraAulasCriar);
            report.AddSource(tablePrincipal);
            report.SetToReport();
            AddPage(report, DownloadContentType.PDF);

            var formato  = DownloadContentType.PDF;
            var extensao = ".pdf";
            var file = PublishWithFileName(ref formato, ref extensao, NomeReduzido);
            if (file == null || file.Length == 0)
                return Result<FileModel>.FromError("Não existem registos para imprimir.");
            return Result<FileModel>.FromOk(new FileModel { File = file, FileName = NomeReduzido + ".pdf" });
        }
    }
}
