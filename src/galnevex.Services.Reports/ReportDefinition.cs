/*
 * Describes one printable report in a menu. ToDefinition fills it, and GetReport later
 * instantiates the type named by ReportClassName.
 */
using System.Collections.Generic;
using InovarMais.Core;

namespace galnevex.Services.Reports
{
    public class ReportDefinition
    {
        public string ReportClassName { get; set; }
        public string NomeReduzido { get; set; }
        public string NomeExtenso { get; set; }
        public List<ReportOptionEnum> Opcoes { get; set; }
        public List<ReportCamposObrigatoriosEnum> Campos { get; set; }
    }
}
