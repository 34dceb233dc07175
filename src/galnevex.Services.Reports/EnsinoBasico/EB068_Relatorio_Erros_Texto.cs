using CrystalDecisions.CrystalReports.Engine;

namespace galnevex.Services.Reports.EnsinoBasico
{
    /// <summary>
    /// Layout do relatório de erros em texto (Crystal Reports)
    /// </summary>
    public class EB068_Relatorio_Erros_Texto : ReportClass
    {
    }
}
