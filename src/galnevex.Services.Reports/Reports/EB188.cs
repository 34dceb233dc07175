/*
 * Builds the activities agenda report (EB188) through the report printer interface. Opcoes gives
 * the menu its options, Campos requires no field, and Print picks a school-wide or a per-class
 * page from the chosen options. Both page builders pass the options to the EB188 printing service,
 * add what it returns as a page and publish it under NomeReduzido. The download name ends in .pdf
 * for PDF and .xls for any other format. A published file with no bytes becomes an error result
 * instead of a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using galnevex.Services.Responses;
using InovarMais.Core.Shared;
using EscolaService = InovarServices.GLOBAL_.EscolaService;
using ProfessorServiceNovoLayout = InovarServices.EnsinoBasico.ProfessorServiceNovoLayout;

namespace galnevex.Services.Reports.Reports
{
    public class EB188 : ReportTelerik, IReportPrinter
    {
        public        string Nome => "Agenda Atividades";
        public string NomeReduzido { get; set; }

        public EB188()
        {
            // NomeReduzido is worked out once, from ToString() and the code EB188, and is used
            // both as the name given to PublishWithFileName and as the base of FileName.
            NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "EB188");
        }

        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            // With no user or no menu parameters the menu gets an empty list, not the six options
            // below.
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
                   };
        }

        /// <summary>
        /// An empty list means CheckCanPrint-style validation has nothing to demand here, unlike
        /// EB199, which requires the convocation.
        /// </summary>
        public List<ReportCamposObrigatoriosEnum> Campos() => new List<ReportCamposObrigatoriosEnum>();

        public Result<FileModel> Print(ReportPrintModel model)
        {
            FileModel file;

            // VistaPorEscola chooses the layout: true prints for the whole school, false prints
            // the classes listed in IdsTurmas.
            if (model.Options.VistaPorEscola)
                file = PrintEscola(model.Options);
            else
                file = PrintTurma(model.Options);

            // file.File is read with no null check, so each builder has to return a byte array;
            // zero bytes is treated as a failed render.
            if (file.File.Length == 0)
                return Result<FileModel>.FromError("Não foi possível gerar o documento.");

            return Result<FileModel>.FromOk(file);
        }

        private FileModel PrintEscola(ReportOptionsModel opcoes)
        {
            var report = new InovarServices.EnsinoBasico.Impressao.EB188();
            // The month fields and the start and end dates are all passed on unchanged, along with
            // the time options and the output format.
            AddPage(report.GenerateReportEscola(opcoes.AnoLetivo, opcoes.App, opcoes.MesNumero,
                                                opcoes.MesDesignacao, opcoes.AnoCivilDoMes, opcoes.DataInicio,
                                                opcoes.DataTermo, opcoes.ComHorario, opcoes.HoraInicioHoraTermo,
                                                opcoes.Formato));

            // formato and extension are copied into locals because PublishWithFileName takes both
            // by ref, and FileName uses whatever extension is left after the call; for example, a
            // PDF request gives NomeReduzido + ".pdf" unless publishing changes it.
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
            // Same call as the school view, except that the class ids from IdsTurmas replace the
            // school year as the first argument.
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

            var turmasId = opcoes.IdsTurmas;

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
}
