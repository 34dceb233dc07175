/*
 * Two report printers for class schedules that share one flow: check the required fields, build an
 * input for the matching listing, add its page, publish in the requested format and wrap the bytes
 * in a FileModel. EB178 sends every selected class at once. EB178b sends one class together with a
 * discipline or option group and a flag for all disciplines. Both read CalculaContagemPelasHoras
 * from the school config, and both turn an empty result into an error instead of an empty file.
 */
namespace galnevex.Services.Reports.Reports
{
    using System.Collections.Generic;
    using InovarServices.GLOBAL_;
    using galnevex.Services.Responses;
    using InovarMais.Core.Shared;
    using InovarServices.EnsinoBasico.Impressao;

    /// <summary>
    /// Needs only a class selection; all selected class ids go to a single listing.
    /// </summary>
    public class EB178 : ReportTelerik, IReportPrinter
    {
        public string Nome => "Cronograma (Apenas Disciplinas)";
        public string NomeReduzido { get; set; }

        public EB178()
        {
            this.NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "EB178");
        }

        /// <summary>
        /// 08/11/1017 - Devolve a lista de opções para configurar a impressão do relatorio
        /// </summary>
        /// <param name="user"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            if (user == null || param == null)
            {
                return new List<ReportOptionEnum>();
            }

            // Offers only the output format choice.
            return new List<ReportOptionEnum>()
            {
                ReportOptionEnum.PDF_DOC_Excel
            };
        }

        /// <summary>
        /// 08/11/1017 - Devolve a lista de campos obrigatorios para a impressão deste relatorio
        /// </summary>
        /// <returns></returns>
        public List<ReportCamposObrigatoriosEnum> Campos()
        {
            return new List<ReportCamposObrigatoriosEnum>()
            {
                ReportCamposObrigatoriosEnum.Turma
            };
        }

        public Result<FileModel> Print(ReportPrintModel model)
        {
            // A failed check returns before the school config is read or anything is rendered.
            Result check = ReportsService.CheckCanPrint(model, Campos());
            if (!check.Ok)
            {
                return Result<FileModel>.FromError(check.Message);
            }

            // The school config supplies the counting setting that the listing receives.
            var config = DadosEscolaService.GetConfig();
            var report = new InovarServices.EnsinoBasico.Impressao.EB178();
            this.AddPage(
                report.Listar(
                    new InovarServices.EnsinoBasico.Impressao.EB178.Input
                    {
                        ContentType = model.Options.Formato,
                        Id = this.NomeReduzido,
                        TurmasId = model.Options.IdsTurmas,

                        CalculaContagemPelasHoras = config.CalculaContagemPelasHoras
                    })
            );
            // Any format besides PDF or DOC gets .xls. The local copies are needed because
            // PublishWithFileName takes both by reference, and the file name uses the extension as
            // it stands after the call.
            var extensao = model.Options.Formato == DownloadContentType.PDF ? ".pdf" : model.Options.Formato == DownloadContentType.DOC ? ".doc" : ".xls";
            var formato = model.Options.Formato;
            var bytes = PublishWithFileName(ref formato, ref extensao, this.NomeReduzido, false);
            // No bytes means the listing had nothing to publish.
            if (bytes == null || bytes.Length == 0)
            {
                return Result<FileModel>.FromError("Não existem registos para imprimir.");
            }

            return Result<FileModel>.FromOk(
                new FileModel()
                {
                    File = bytes,
                    FileName = NomeReduzido + extensao,
                });
        }
    }

    /// <summary>
    /// Schedule for a single class, with the discipline, option group and all-disciplines choice
    /// passed on to the listing.
    /// </summary>
    public class EB178b : ReportTelerik, IReportPrinter
    {
        public string Nome => "Cronograma";
        public string NomeReduzido { get; set; }

        public EB178b()
        {
            this.NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "EB178b");
        }

        /// <summary>
        /// 08/11/1017 - Devolve a lista de opções para configurar a impressão do relatorio
        /// </summary>
        /// <param name="user"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            if (user == null || param == null)
            {
                return new List<ReportOptionEnum>();
            }

            // Adds the all-disciplines switch to the format choice.
            return new List<ReportOptionEnum>()
            {
                ReportOptionEnum.TodasDisciplinas,
                ReportOptionEnum.PDF_DOC_Excel
            };
        }

        /// <summary>
        /// 08/11/1017 - Devolve a lista de campos obrigatorios para a impressão deste relatorio
        /// </summary>
        /// <returns></returns>
        public List<ReportCamposObrigatoriosEnum> Campos()
        {
            // Both a class and a discipline must pass CheckCanPrint.
            return new List<ReportCamposObrigatoriosEnum>()
            {
                ReportCamposObrigatoriosEnum.Turma,
                ReportCamposObrigatoriosEnum.Disciplina
            };
        }

        public Result<FileModel> Print(ReportPrintModel model)
        {
            Result check = ReportsService.CheckCanPrint(model, Campos());
            if (!check.Ok)
            {
                return Result<FileModel>.FromError(check.Message);
            }

            // Only the first selected class is used; with a null or empty list the id is 0.
            var turmaId = model.Options.IdsTurmas != null && model.Options.IdsTurmas.Count > 0 ? model.Options.IdsTurmas[0] : 0;
            var config = DadosEscolaService.GetConfig();
            var report = new InovarServices.EnsinoBasico.Impressao.EB178b();
            // The discipline, the option group and the all-disciplines flag go straight from the
            // options into the input, and the listing decides how they combine.
            this.AddPage(
                report.Listar(
                    new InovarServices.EnsinoBasico.Impressao.EB178b.Input
                    {
                        ContentType = model.Options.Formato,
                        Id = this.NomeReduzido,
                        TurmaId = turmaId,
                        DisciplinaId = model.Options.IdDisciplina,
                        GrupoOpcaoDisciplinarId = model.Options.IdGrupoOpcaoDisciplinar,
                        Config_TodasAsDisciplinasDaTurma = model.Options.TodasDisciplinasDaTurma,

                        CalculaContagemPelasHoras = config.CalculaContagemPelasHoras
                    })
            );
            var extensao = model.Options.Formato == DownloadContentType.PDF ? ".pdf" : model.Options.Formato == DownloadContentType.DOC ? ".doc" : ".xls";
            var formato = model.Options.Formato;
            // Published by reference as in EB178; the returned bytes decide between the error and
            // the file.
            var bytes = PublishWithFileName(ref formato, ref extensao, this.NomeReduzido, false);
            if (bytes == null || bytes.Length == 0)
            {
                return Result<FileModel>.FromError("Não existem registos para imprimir.");
            }

            return Result<FileModel>.FromOk(
                new FileModel()
                {
                    File = bytes,
                    FileName = NomeReduzido + extensao,
                });
        }
    }
}
