/*
 * Carries a print request into ReportsService.GetReport. ReportClassName selects the report type
 * by its full name, and Options holds the filters and layout switches that the chosen report
 * reads. CheckCanPrint reads Options to reject requests that lack a required class, subject or
 * meeting notice.
 */
using System.Collections.Generic;
using InovarMais.Core.Shared;

namespace galnevex.Services.Reports
{
    public class ReportPrintModel
    { 
        /// <summary>
        /// Compared case-insensitively with the full type names in this assembly; pass the value
        /// that ReportDefinition.ReportClassName returned.
        /// </summary>
        public string ReportClassName { get; set; }
        public ReportOptionsModel Options { get; set; }
    }
    public class ReportOptionsModel
    {
        public int App { get; set; }
        public int AnoLetivo { get; set; }
        public int IdAta { get; set; }
        /// <summary>
        /// CheckCanPrint reads only the first id; a null or empty list counts as no class selected.
        /// </summary>
        public List<int> IdsTurmas { get; set; }
        public int IdDisciplina { get; set; }
        public int IdOfertaCurricular { get; set; }
       
        public string Disciplina { get; set; }
        public int IdGrupoOpcaoDisciplinar { get; set; }
        public int IdOfertaTurno { get; set; }

        public int IdProfessor { get; set; }
        public List<int> IdsProfessores { get; set; }

        /// <summary>
        /// Defaults to Pdf when a request leaves it unset.
        /// </summary>
        public DownloadContentType Formato { get; set; } = DownloadContentType.Pdf;
        public bool Rodape { get; set; }
        public bool NomeReduzidoDocente { get; set; }
        public bool AtaFolhaSeparada { get; set; }
        public bool IndicacaoAnexos { get; set; }
        public bool DataHoraImpressao { get; set; }
        public bool LogosUsamConfigGeral { get; set; }
        public bool HoraInicioHoraTermo { get; set; }
        public bool VistaPorEscola { get; set; }
        public bool ComHorario { get; set; }

        public System.DateTime DataInicio { get; set; }
        public System.DateTime DataTermo { get; set; }
        public List<int> IdsDisciplinasTurmas { get; set; }

        public int MesNumero { get; set; }
        public int AnoCivilDoMes { get; set; }
        public string MesDesignacao { get; set; }
        public bool TodasDisciplinasDaTurma { get; set; }
        
        public bool MostraAulasCriar { get; set; }
    }
}
