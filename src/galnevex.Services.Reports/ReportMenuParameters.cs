/*
 * Input to GetReports: Menu selects the reports, and every field reaches each report's Opcoes.
 */
namespace galnevex.Services.Reports
{
    public class ReportMenuParameters
    {
        public string Menu { get; set; }
        public int AnoLetivo { get; set; }
        public int IdTurma { get; set; }
        public int App { get; set; }
    }
}
