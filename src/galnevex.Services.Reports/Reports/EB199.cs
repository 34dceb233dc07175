/*
 * Prints the minutes of meetings with parents and guardians (EB199). Print first checks the
 * mandatory convocation with CheckCanPrint, then builds the input for the EB199 printing service
 * with GetDtoInput, renders it as one page and publishes it. GetDtoInput loads the meeting first,
 * because its date and application drive the rest. The date gives the term label through
 * GetNomePeriodoAtas, and the application chooses between the professional and the general
 * services for course, director, class name and numbering settings. The term label is the short
 * name of a class semester when one contains the date, otherwise the term number worked out by
 * GetPeriodoParaAtas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galnevex.Services.Extensions;
using galnevex.Services.Responses;
using InovarDal.DataStructRegular;
using InovarMais.Core.Extensions;
using InovarMais.Core.Shared;
using InovarServices.GLOBAL_.Profissional;
using InovarServices.Semestres;
using CursoService = InovarProfissionalDAL.DAL.CursoService;
using TurmaService = InovarProfissionalDAL.DAL.TurmaService;
using TurmaServiceNovoLayout = InovarServices.EnsinoBasico.TurmaServiceNovoLayout;

namespace galnevex.Services.Reports.Reports
{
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
                   };
        }

        public List<ReportCamposObrigatoriosEnum> Campos() => new List<ReportCamposObrigatoriosEnum> { ReportCamposObrigatoriosEnum.Convocatoria };

        public Result<FileModel> Print(ReportPrintModel model)
        {
            // Campos() asks for the convocation, so when it is missing printing stops with the
            // message from CheckCanPrint, before any data is read.
            var canPrint = ReportsService.CheckCanPrint(model, Campos());

            if (!canPrint.Ok)
                return Result<FileModel>.FromError(canPrint.Message);

            // Only the first class in IdsTurmas is printed, and First() throws when the list is
            // empty, so at least one class id is a precondition.
            var file = Print(model.Options.IdAta, model.Options.AtaFolhaSeparada, model.Options.Rodape, model.Options.IndicacaoAnexos, model.Options.DataHoraImpressao, model.Options.Formato, NomeReduzido, model.Options.AnoLetivo, model.Options.IdsTurmas.First());

            if (file.File.Length == 0)
                return Result<FileModel>.FromError("Não foi possível gerar a convocatória.");

            return Result<FileModel>.FromOk(file);
        }

        private FileModel Print(int idAta, bool folhaSeparada, bool comrodape, bool comAnexo, bool comDataImpressao, DownloadContentType tipo, string nomeReduzidoRelatorio, int anoLetivo, int idTurma)
        {
            DadosEscolaService.GetConfig();
            var dto       = GetDtoInput(idAta, anoLetivo, idTurma, folhaSeparada, comrodape, comAnexo, comDataImpressao, tipo);
            // A DOC request starts with .zip; any other format starts with .pdf.
            var extension = tipo == DownloadContentType.DOC ? ".zip" : ".pdf";

            var report = new InovarServices.EnsinoBasico.Impressao.EB199();
            AddPage(report.Imprime(dto), dto.Formato);
            var file = PublishWithFileName(ref tipo, ref extension, nomeReduzidoRelatorio);

            // tipo is checked after publishing, because PublishWithFileName takes it by ref. A
            // Word result is then named .zip when more than one page is in pPages and .doc
            // otherwise, so a single page gives nomeReduzidoRelatorio + ".doc".
            if (tipo == DownloadContentType.DOC)
                extension = pPages.Count > 1 ? ".zip" : ".doc";

            return new FileModel
                   {
                           File     = file,
                           FileName = nomeReduzidoRelatorio + extension
                   };
        }

        /// <summary>
        /// GetDtoInput is public and static, so the input can be built without a printer instance;
        /// Print never sets nomeReduzidoAlunos, so it stays false there.
        /// </summary>
        public static InovarServices.EnsinoBasico.Impressao.EB199.Input GetDtoInput(int idAta, int anoLetivo, int idTurma, bool folhaSeparada, bool comrodape, bool comAnexo, bool comDataImpressao, DownloadContentType tipo, bool nomeReduzidoAlunos = false)
        {
            var dto     = new InovarServices.EnsinoBasico.Impressao.EB199.Input();
            var service = new TurmaServiceNovoLayout();
            // The meeting row has to be loaded before anything else, since its Data and Aplicacao
            // feed the term lookup and the branch below.
            dto.dtoReuniao = service.DaDadosReuniaoEncarregadoEducacao(idAta);
            dto.AnoLectivo = ReportsService.GetAnoLetivoTexto(anoLetivo);
            dto.fkTurma    = idTurma;

            var periodo = GetNomePeriodoAtas(idTurma, dto.dtoReuniao.Data, dto.dtoReuniao.Aplicacao, idAta, anoLetivo);
            dto.Periodo = periodo;

            var dadosEscola      = DadosEscolaService.GetDadosEscola();
            var config           = DadosEscolaService.GetConfig();

            // Professional classes take course, director and class name from the professional DAL
            // and the numbering and ordering flags from ConfigProfissional. Any other application
            // uses the basic-education services and the general settings. Both branches take
            // CargoDireccao from the school data.
            if (dto.dtoReuniao.Aplicacao == AppItem.PROFISSIONAL)
            {
                dto.Curso        = new CursoService().DaNomeCursoPelaTurma(dto.fkTurma);
                // The first director row returned is used, and First() throws when the class has
                // none.
                dto.DiretorTurma = new TurmaService().DaDadosDirectorTurma(dto.fkTurma).First().Nome;
                dto.CargoDireccao = dadosEscola.TipoOrgaoGestao;

                dto.Turma = new TurmaService().DaNomeDaTurma(dto.fkTurma, config.ConfigProfissional.AnoCurricular123);

                dto.usaNumeroProcesso = config.ConfigProfissional.NumeroNaPautaProcesso;
                dto.ordenarAlfab      = config.ConfigProfissional.OrdemPautasAlfabetica;
            }
            else
            {
                dto.Curso        = new InovarServices.EnsinoBasico.CurriculosService().DaCursoDaTurma(dto.fkTurma).Nome;
                dto.DiretorTurma = InovarServices.EnsinoBasico.TurmaService.GetDirectorTurma(dto.fkTurma).Nome;
                dto.CargoDireccao = dadosEscola.TipoOrgaoGestao;

                dto.Turma = new InovarServices.EnsinoBasico.TurmaService().DaNomeTurmaComAno(dto.fkTurma);

                dto.usaNumeroProcesso = config.NumeroNaPautaProcesso;
                dto.ordenarAlfab      = config.OrdenarPautasAlfabeticamente;
            }

            // SemNumeracao is fixed to false; only the page break before the deliberated matters,
            // the footer, the attachments and the print date follow the caller's options.
            dto.SemNumeracao                     = false;
            dto.Com_pag_antes_assuntos_deliberados = folhaSeparada;
            dto.MostraRodape                      = comrodape;
            dto.ComAnexos                         = comAnexo;
            dto.ComDataImpressao                  = comDataImpressao;
            dto.NomeReduzidoAlunos                = nomeReduzidoAlunos;

            dto.Formato = tipo;

            return dto;
        }

        /// <summary>
        /// A class with semesters whose date falls inside one gets that semester's DesignacaoCurta.
        /// A class without semesters, or a date outside all of them, falls back to the term number,
        /// e.g. 2 gives "2.º P".
        /// </summary>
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

        /// <summary>
        /// Only the start dates of the 2nd and 3rd terms are used. Professional classes read them
        /// from entries 2 and 3 of the school-year term dates (Item1 of each). Other applications
        /// read them from the ConfigTurmaAvaliacao kept in the class's extra data.
        /// </summary>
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

        /// <summary>
        /// The first test compares dates only and gives 1 for any day before the 2nd-term start.
        /// The range for 2 ends the day before the 3rd-term start, and whatever neither test
        /// catches gives 3. With terms starting 6 January and 22 April, 5 January gives 1, 10
        /// February gives 2 and 1 May gives 3.
        /// </summary>
        private static int GetPeriodoParaAtas(DateTime data, DateTime inicio2P, DateTime inicio3P)
        {
            if (data.Date < inicio2P.Date)
                return 1;

            if (data.IsBetween(inicio2P, inicio3P.AddDays(-1)))
                return 2;

            return 3;
        }
    }
}
