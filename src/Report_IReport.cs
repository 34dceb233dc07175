using System;
using System.Collections.Generic;
using System.Linq;
using galnevex.Services.Extensions;
using galnevex.Services.Responses;
using InovarDal.DataStructRegular;
using InovarMais.Core.Extensions;
using InovarMais.Core.Shared;
using InovarMais.Reporting;
using InovarProfissionalDAL.DAL;
using InovarProfissionalDAL.DALDTOs;
using InovarServices.GLOBAL_.Profissional;
using InovarServices.Semestres;
using CursoService = InovarProfissionalDAL.DAL.CursoService;
using EscolaService = InovarServices.GLOBAL_.EscolaService;
using ProfessorService = InovarProfissionalDAL.DAL.ProfessorService;
using ProfessorServiceNovoLayout = InovarServices.EnsinoBasico.ProfessorServiceNovoLayout;
using TurmaService = InovarProfissionalDAL.DAL.TurmaService;
using TurmaServiceNovoLayout = InovarServices.EnsinoBasico.TurmaServiceNovoLayout;
using UtilService = InovarProfissionalDAL.DAL.UtilService;

namespace galnevex.Services.Reports.Reports
{
    public class EB188 : ReportTelerik, IReportPrinter
    {
        public        string Nome => "Agenda Atividades";
        public string NomeReduzido { get; set; }

        public EB188()
        {
            NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "EB188");
        }

        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            if (user == null || param == null)
                return new List<ReportOptionEnum>();

            return new List<ReportOptionEnum>
                   {
                           ReportOptionEnum.Tempos_Horas,
                           ReportOptionEnum.Mes_OpcaoEntreDatas,
                           ReportOptionEnum.DataInicio_DataTermo,
                           ReportOptionEnum.Vista,
                           ReportOptionEnum.ComHorario,
                           ReportOptionEnum.PDF_Excel
                   }.ToList();
        }

        public List<ReportCamposObrigatoriosEnum> Campos() => new List<ReportCamposObrigatoriosEnum>();

        public Result<FileModel> Print(ReportPrintModel model)
        {
            FileModel file;

            if (model.Options.VistaPorEscola)
                file = PrintEscola(model.Options);
            else
                file = PrintTurma(model.Options);

            if (file.File.Length == 0)
                return Result<FileModel>.FromError("Não foi possível gerar o documento.");

            return Result<FileModel>.FromOk(file);
        }

        private FileModel PrintEscola(ReportOptionsModel opcoes)
        {
            var report = new InovarServices.EnsinoBasico.Impressao.EB188();
            AddPage(report.GenerateReportEscola(opcoes.AnoLetivo, opcoes.App, opcoes.MesNumero,
                                                opcoes.MesDesignacao, opcoes.AnoCivilDoMes, opcoes.DataInicio,
                                                opcoes.DataTermo, opcoes.ComHorario, opcoes.HoraInicioHoraTermo,
                                                opcoes.Formato));

            var extension = opcoes.Formato == DownloadContentType.PDF ? ".pdf" : ".xls";
            var formato   = opcoes.Formato;
            var file      = PublishWithFileName(ref formato, ref extension, NomeReduzido);

            return new FileModel
                   {
                           File     = file,
                           FileName = NomeReduzido + extension
                   };
        }

        private FileModel PrintTurma(ReportOptionsModel opcoes)
        {
            var report = new InovarServices.EnsinoBasico.Impressao.EB188();
            AddPage(report.GenerateReport(opcoes.IdsTurmas, opcoes.App, opcoes.MesNumero, opcoes.MesDesignacao,
                                          opcoes.AnoCivilDoMes, opcoes.DataInicio, opcoes.DataTermo, opcoes.ComHorario,
                                          opcoes.HoraInicioHoraTermo, opcoes.Formato));

            var extension = opcoes.Formato == DownloadContentType.PDF ? ".pdf" : ".xls";
            var formato   = opcoes.Formato;
            var file      = PublishWithFileName(ref formato, ref extension, NomeReduzido);

            return new FileModel
                   {
                           File     = file,
                           FileName = NomeReduzido + extension
                   };
        }

        private FileModel PrintEscola2(ReportOptionsModel opcoes)
        {
            var turmaService = new InovarServices.EnsinoBasico.TurmaService();
            var prof         = new ProfessorServiceNovoLayout();
            var professorSrv = new InovarServices.EnsinoBasico.ProfessorService();

            var escolasId = new EscolaService().DaEscolasAtivasAgrpCombo();

            DateTime inicio;
            DateTime termo;

            if (opcoes.MesNumero > 0)
            {
                inicio = new DateTime(opcoes.AnoCivilDoMes, opcoes.MesNumero, 1);
                termo  = new DateTime(opcoes.AnoCivilDoMes, opcoes.MesNumero, DateTime.DaysInMonth(opcoes.AnoCivilDoMes, opcoes.MesNumero));
            }
            else
            {
                inicio = opcoes.DataInicio;
                termo  = opcoes.DataTermo;
            }

            var anoLetivoService = new InovarServices.EnsinoBasico.AnoLectivoService();
            var anoLetivo        = anoLetivoService.DaPKAnoLectivoActivo(1);

            return new FileModel();
        }

        private FileModel PrintTurma2(ReportOptionsModel opcoes)
        {
            if (!opcoes.IdsTurmas.Any())
                return new FileModel();

            var turmaId = opcoes.IdsTurmas;

            DateTime inicio;
            DateTime termo;

            if (opcoes.MesNumero > 0)
            {
                inicio = new DateTime(opcoes.AnoCivilDoMes, opcoes.MesNumero, 1);
                termo  = new DateTime(opcoes.AnoCivilDoMes, opcoes.MesNumero, DateTime.DaysInMonth(opcoes.AnoCivilDoMes, opcoes.MesNumero));
            }
            else
            {
                inicio = opcoes.DataInicio;
                termo  = opcoes.DataTermo;
            }

            var anoLetivoService = new InovarServices.EnsinoBasico.AnoLectivoService();
            var anoLetivo        = anoLetivoService.DaPKAnoLectivoActivo(1);

            return new FileModel();
        }
    }

    public class EB199 : ReportTelerik, IReportPrinter
    {
        public        string Nome => "Atas de reuniões com EE";
        public string NomeReduzido { get; set; }

        public EB199()
        {
            NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "EB199");
        }

        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            if (user == null || param == null)
                return new List<ReportOptionEnum>();

            return new List<ReportOptionEnum>
                   {
                           ReportOptionEnum.Rodape,
                           ReportOptionEnum.AtaFolhaSeparada,
                           ReportOptionEnum.ComAnexos,
                           ReportOptionEnum.Data_Hora,
                           ReportOptionEnum.PDF_DOC
                   }.ToList();
        }

        public List<ReportCamposObrigatoriosEnum> Campos() => new List<ReportCamposObrigatoriosEnum> { ReportCamposObrigatoriosEnum.Convocatoria };

        public Result<FileModel> Print(ReportPrintModel model)
        {
            var canPrint = ReportsService.CheckCanPrint(model, Campos());

            if (!canPrint.Ok)
                return Result<FileModel>.FromError(canPrint.Message);

            var file = Print(model.Options.IdAta, model.Options.AtaFolhaSeparada, model.Options.Rodape, model.Options.IndicacaoAnexos, model.Options.DataHoraImpressao, model.Options.Formato, NomeReduzido, model.Options.AnoLetivo, model.Options.IdsTurmas.First());

            if (file.File.Length == 0)
                return Result<FileModel>.FromError("Não foi possível gerar a convocatória.");

            return Result<FileModel>.FromOk(file);
        }

        private FileModel Print(int idAta, bool folhaSeparada, bool comrodape, bool comAnexo, bool comDataImpressao, DownloadContentType tipo, string nomeReduzidoRelatorio, int anoLetivo, int idTurma)
        {
            DadosEscolaService.GetConfig();
            var dto       = GetDtoInput(idAta, anoLetivo, idTurma, folhaSeparada, comrodape, comAnexo, comDataImpressao, tipo);
            var extension = tipo == DownloadContentType.DOC ? ".zip" : ".pdf";

            var report = new InovarServices.EnsinoBasico.Impressao.EB199();
            AddPage(report.Imprime(dto), dto.Formato);
            var file = PublishWithFileName(ref tipo, ref extension, nomeReduzidoRelatorio);

            if (tipo == DownloadContentType.DOC)
                extension = pPages.Count > 1 ? ".zip" : ".doc";

            return new FileModel
                   {
                           File     = file,
                           FileName = nomeReduzidoRelatorio + extension
                   };
        }

        public static InovarServices.EnsinoBasico.Impressao.EB199.Input GetDtoInput(int idAta, int anoLetivo, int idTurma, bool folhaSeparada, bool comrodape, bool comAnexo, bool comDataImpressao, DownloadContentType tipo, bool nomeReduzidoAlunos = false)
        {
            var dto     = new InovarServices.EnsinoBasico.Impressao.EB199.Input();
            var service = new TurmaServiceNovoLayout();
            dto.dtoReuniao = service.DaDadosReuniaoEncarregadoEducacao(idAta);
            dto.AnoLectivo = ReportsService.GetAnoLetivoTexto(anoLetivo);
            dto.fkTurma    = idTurma;

            var periodo = GetNomePeriodoAtas(idTurma, dto.dtoReuniao.Data, dto.dtoReuniao.Aplicacao, idAta, anoLetivo);
            dto.Periodo = periodo;

            var dadosEscola      = DadosEscolaService.GetDadosEscola();
            var configProfissional = DadosEscolaService.GetConfig();

            if (dto.dtoReuniao.Aplicacao == AppItem.PROFISSIONAL)
            {
                dto.Curso        = new CursoService().DaNomeCursoPelaTurma(dto.fkTurma);
                dto.DiretorTurma = new TurmaService().DaDadosDirectorTurma(dto.fkTurma).First().Nome;
                dto.CargoDireccao = dadosEscola.TipoOrgaoGestao;

                dto.Turma = new TurmaService().DaNomeDaTurma(dto.fkTurma, configProfissional.ConfigProfissional.AnoCurricular123);

                dto.usaNumeroProcesso = configProfissional.ConfigProfissional.NumeroNaPautaProcesso;
                dto.ordenarAlfab      = configProfissional.ConfigProfissional.OrdemPautasAlfabetica;
            }
            else
            {
                dto.Curso        = new InovarServices.EnsinoBasico.CurriculosService().DaCursoDaTurma(dto.fkTurma).Nome;
                dto.DiretorTurma = InovarServices.EnsinoBasico.TurmaService.GetDirectorTurma(dto.fkTurma).Nome;
                dto.CargoDireccao = dadosEscola.TipoOrgaoGestao;

                dto.Turma = new InovarServices.EnsinoBasico.TurmaService().DaNomeTurmaComAno(dto.fkTurma);

                dto.usaNumeroProcesso = configProfissional.NumeroNaPautaProcesso;
                dto.ordenarAlfab      = configProfissional.OrdenarPautasAlfabeticamente;
            }

            dto.SemNumeracao                     = false;
            dto.Com_pag_antes_assuntos_deliberados = folhaSeparada;
            dto.MostraRodape                      = comrodape;
            dto.ComAnexos                         = comAnexo;
            dto.ComDataImpressao                  = comDataImpressao;
            dto.NomeReduzidoAlunos                = nomeReduzidoAlunos;

            dto.Formato = tipo;

            return dto;
        }

        public static string GetNomePeriodoAtas(int idTurma, DateTime data, AppItem app, int idAta, int anoLetivo)
        {
            var segments = MomentosAvaliacaoHelper.GetConfigSeUsaSemestres(idTurma, app);

            if (segments != null)
            {
                var segment = MomentosAvaliacaoHelper.GetPeriodoFromData(segments, data);
                if (segment != null)
                    return segment.DesignacaoCurta;
            }

            return GetPeriodoParaAtas(app, idTurma, data, anoLetivo).ToStringPeriodoReduzido();
        }

        public static int GetPeriodoParaAtas(AppItem app, int idTurma, DateTime data, int anoLetivo)
        {
            if (app == AppItem.PROFISSIONAL)
            {
                var periodosData = ProfissionalAnoLectivoService.DaDatasPeriodosAnoLectivo(anoLetivo);
                return GetPeriodoParaAtas(data, periodosData[2].Item1, periodosData[3].Item1);
            }
            else
            {
                var datasTurma = InovarServices.DadosExtraTurmaFactory.GetService(app).Get<ConfigTurmaAvaliacao>(idTurma);
                return GetPeriodoParaAtas(data, datasTurma.Inicio2P, datasTurma.Inicio3P);
            }
        }

        private static int GetPeriodoParaAtas(DateTime data, DateTime inicio2P, DateTime inicio3P)
        {
            if (data.Date < inicio2P.Date)
                return 1;

            if (data.IsBetween(inicio2P, inicio3P.AddDays(-1)))
                return 2;

            return 3;
        }
    }

    public class P105 : ReportTelerik, IReportPrinter
    {
        public string Nome => "Cronograma";
        public string NomeReduzido { get; set; }

        public P105()
        {
            NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "P105");
        }
        
        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            if (user == null || param == null)
                return new List<ReportOptionEnum>();

            return new List<ReportOptionEnum> { ReportOptionEnum.MostraAulasCriar };
        }

        public List<ReportCamposObrigatoriosEnum> Campos() => new List<ReportCamposObrigatoriosEnum> { ReportCamposObrigatoriosEnum.Turma, ReportCamposObrigatoriosEnum.Disciplina };

        public Result<FileModel> Print(ReportPrintModel model)
        {
            var canPrint = ReportsService.CheckCanPrint(model, Campos());

            if (!canPrint.Ok)
                return Result<FileModel>.FromError(canPrint.Message);

            var turmaId = (model.Options.IdsTurmas != null && model.Options.IdsTurmas.Count > 0) ? model.Options.IdsTurmas[0] : 0;
            var config = ProfisionalService.GetConfig(1);
            var inicio = GetDataInicio1Periodo(model.Options.AnoLetivo);
            var horas = GetValorFormula(turmaId);

            var professoresDisciplina = new List<int>();

            // Usar os professores selecionados, ou todos os professores da turma/disciplina
            if (model.Options.IdsProfessores != null && model.Options.IdsProfessores.Any())
            {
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

            var modulos = new ModuloService().DaCronogramaModulos(turmaId, 0, model.Options.IdOfertaTurno, professoresDisciplina, model.Options.IdDisciplina, inicio, config.SumariosPorHoraInicioFim);
            if (modulos == null || !modulos.Any())
                return Result<FileModel>.FromError("Não existem módulos para a disciplina selecionada.");

            var hashProf = InovarServices.EnsinoBasico.UtilService.HashNomesProfessores(professoresDisciplina);
            var profs    = hashProf == null ? "" : string.Join("; ", hashProf.Values);

            var cons  = BuildConstrutor(turmaId, model.Options.AnoLetivo, profs, model.Options.Disciplina, config.SumariosPorHoraInicioFim, config.AnoCurricular123, "Mod. P105");
            var table = BuildDataTable(modulos, model.Options.Disciplina, profs);

            var report = new Relatorios.Profissional.P105(cons, model.Options.MostraAulasCriar);
            report.AddSource(table);
            report.SetToReport();

            AddPage(report, DownloadContentType.PDF);

            var formato  = DownloadContentType.PDF;
            var extensao = ".pdf";
            var file = PublishWithFileName(ref formato, ref extensao, NomeReduzido);
            if (file == null || file.Length == 0)
                return Result<FileModel>.FromError("Não existem registos para imprimir.");

            return Result<FileModel>.FromOk(new FileModel
                                            {
                                                    File     = file,
                                                    FileName = NomeReduzido + ".pdf"
                                            });
        }

        internal static Relatorios.Profissional.P105.Construtor BuildConstrutor(int turmaId, int anoLetivo, string professores, string disciplina, bool sumariosPorHora, bool anoCurricular123, string nomeMod)
        {
            var cursoService = new CursoService();
            var turmaService = new TurmaService();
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

            table.AcceptChanges();
            return table;
        }

        internal static double GetValorFormula(int turmaId)
        {
            var utilService    = new UtilService();
            var dictMinutos    = utilService.ConstroiValorFormulaParaMinutosTempoLectivo(1, "");
            return utilService.DaValorFormulaParaMinutosTempoLectivo(turmaId, dictMinutos, 50d);
        }

        internal static string GetDataInicio1Periodo(int anoLetivo)
        {
            var datasPeriodos = new InovarProfissionalDAL.DAL.AnoLectivoService().DaDataMinimaMaximaPeriodos(new List<int> { 1 }, anoLetivo);
            if (datasPeriodos == null || datasPeriodos.Count == 0)
                return new DateTime(anoLetivo, 9, 1).ToShortDateString();
            return datasPeriodos[0].ToShortDateString();
        }
    }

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

            var disciplinas = service.DaCronogramaDisciplinas(turmaId, 1, model.Options.AnoLetivo, horas, inicio, config.SumariosPorHoraInicioFim);
            if (disciplinas == null || disciplinas.Count == 0)
                return Result<FileModel>.FromError("Não existem dados para imprimir.");

            foreach (var disc in disciplinas)
            {
                if (disc.Lista_Modulos == null || disc.Lista_Modulos.Count == 0)
                    continue;
                var cons  = P105.BuildConstrutor(turmaId, model.Options.AnoLetivo, disc.Professores_Turma, disc.Nome_Disciplina, config.SumariosPorHoraInicioFim, config.AnoCurricular123, "Mod. P105a");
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
