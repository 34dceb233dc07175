/*
 * Contract for a printable report: a display name, the options and required fields it exposes, and
 * Print, which turns a print model into a file wrapped in a Result.
 */
using galnevex.Services.Responses;
using System.Collections.Generic;

namespace galnevex.Services.Reports.Reports {
    public interface IReportPrinter {
        string NomeReduzido { get; set; }

        string Nome { get; }
        Result<FileModel> Print(ReportPrintModel model);
        List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param);
        List<ReportCamposObrigatoriosEnum> Campos();
    }
}
