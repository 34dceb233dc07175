/*
 * Prints the same minute as EB111 with the EB111b_Acta layout, reusing EB111's options, required
 * fields and data loading.
 */
namespace galnevex.Services.Reports.Reports
{
    using galnevex.Services.Reports;
    using galnevex.Services.Responses;
    using InovarServices.GLOBAL_;
    using InovarMais.Core.Shared;

    /// <summary>
    /// Listing IReportPrinter again makes the interface map Print to the hiding method below, so
    /// calls through the interface reach it.
    /// </summary>
    public class EB111b : EB111, IReportPrinter
    {
        public EB111b()
        {
            // Replaces the name set by the base constructor, which runs first.
            this.NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "EB111b");
        }

        public new Result<FileModel> Print(ReportPrintModel model)
        {
            Result check = ReportsService.CheckCanPrint(model, Campos());
            if (!check.Ok)
            {
                return Result<FileModel>.FromError(check.Message);
            }

            // The trailing true selects the alternative layout.
            FileModel file = EB111.Print(
                model.Options.IdAta,
                model.Options.AtaFolhaSeparada,
                model.Options.Rodape,
                model.Options.IdsDisciplinasTurmas,
                model.Options.IndicacaoAnexos,
                model.Options.DataHoraImpressao,
                model.Options.LogosUsamConfigGeral,
                model.Options.NomeReduzidoDocente,
                model.Options.Formato,
                this.NomeReduzido,
                model.Options.AnoLetivo,
                true);
            if (file.File == null || file.File.Length == 0)
            {
                return Result<FileModel>.FromError("Não foi possível gerar a convocatória.");
            }

            return Result<FileModel>.FromOk(file);
        }
    }
}
