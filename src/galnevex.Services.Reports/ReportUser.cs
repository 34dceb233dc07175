/*
 * Identifies the requesting user; GetReports passes it to each report's Opcoes.
 */
namespace galnevex.Services.Reports
{
    public class ReportUser
    {
        public int IdProfessor { get; set; }
        public int IdUtilizador { get; set; }
        public bool IsAdmin { get; set; }
    }
}
