/*
 * Produces a listing for a date range as PDF, DOC or spreadsheet through the report base class.
 * The public Print reads the dates, format and report name from the options and hands them to the
 * private Print. The private Print builds the input, adds the generated page and publishes it. An
 * empty result becomes an error message, so callers only receive a file that has content.
 */
using InovarMais.Core.Shared;
using InovarServices;
using InovarServices.EnsinoBasico.Impressao;
using InovarServices.GLOBAL_;
using galnevex.Services.Responses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace galnevex.Services.Reports.Reports
{
    internal class EB174 : ReportTelerik, IReportPrinter
    {
        public string Nome => "Relação de faltas de docente";
        public string NomeReduzido { get; set; }

        public EB174()
        {
            this.NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "EB174");
        }

        /// <summary>
        /// 08/11/1017 - Devolve a lista de opções para configurar a impressão do relatorio
        /// </summary>
        /// <param name="user"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            // Offers only a date range and the output format, and nothing when the user or the
            // parameters are missing.
            if (user == null || param == null)
            {
                return new List<ReportOptionEnum>();
            }

            return new List<ReportOptionEnum>()
            {
                ReportOptionEnum.DataInicio_DataTermo,
                ReportOptionEnum.PDF_DOC_Excel
            };
        }

        /// <summary>
        /// 08/11/1017 - Devolve a lista de campos obrigatorios para a impressão deste relatorio
        /// </summary>
        /// <returns></returns>
        public List<ReportCamposObrigatoriosEnum> Campos()
        {
            // No fields are required, and Print does not call CheckCanPrint, so the dates are
            // passed on as given.
            return new List<ReportCamposObrigatoriosEnum>()
            {
            };
        }

        public Result<FileModel> Print(ReportPrintModel model)
        {
            FileModel file = Print(
                model.Options.DataInicio, 
                model.Options.DataTermo, 
                model.Options.Rodape,
                model.Options.DataHoraImpressao,
                model.Options.Formato, 
                this.NomeReduzido);
            if (file.File == null || file.File.Length == 0)
            {
                return Result<FileModel>.FromError("Não existem registos para imprimir.");
            }

            return Result<FileModel>.FromOk(file);
        }

        private FileModel Print(DateTime dataInicio, DateTime dataFim, bool comrodape, bool comDataImpressao, DownloadContentType tipo, string nomeReduzidoRelatorio)
        {
            DadosEscolaService.GetConfig();
            // Any format other than PDF or DOC gets the .xls extension.
            var extensao = tipo == DownloadContentType.PDF ? ".pdf" : tipo == DownloadContentType.DOC ? ".doc" : ".xls";

            var input = new InovarServices.EnsinoBasico.Impressao.EB174.Input
            {
                Begin = dataInicio,
                Finish = dataFim,
                ContentType = tipo,
                Id = this.NomeReduzido,
            };

            InovarServices.EnsinoBasico.Impressao.EB174 report = new InovarServices.EnsinoBasico.Impressao.EB174();
            this.AddPage(report.Listar(input, true, 1, true));
            // tipo and extensao are passed by reference, and the file name is built from extensao
            // after the call, so it carries whatever value PublishWithFileName leaves in it.
            var bytes = this.PublishWithFileName(ref tipo, ref extensao, nomeReduzidoRelatorio, false);
            return new FileModel() { File = bytes, FileName = nomeReduzidoRelatorio + extensao };
        }
    }
}
