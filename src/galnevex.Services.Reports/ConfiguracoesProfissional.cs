/*
 * Holds the Profissional subsystem settings that DadosEscolaService.GetConfigProfissional copies
 * field by field from ProfisionalService.GetConfig(1). GetConfig attaches the result to
 * Configuracoes.ConfigProfissional only when that subsystem is present, and otherwise no instance
 * is created.
 */
namespace galnevex.Services.Reports
{
    /// <summary>
    /// Modelo da tabela Configurações Profissional
    /// </summary>
    public class ConfiguracoesProfissional
    {
        #region Constantes
        #endregion

        #region Campos

        /// <summary>
        /// Independent of Configuracoes.NumeroNaPautaProcesso: this copy comes from the
        /// Profissional configuration and that one from the Configuracao row, so they can hold
        /// different values.
        /// </summary>
        public bool NumeroNaPautaProcesso { get; set; }
        public bool AnoCurricular123 { get; set; }
        public bool OrdemPautasAlfabetica { get; set; }

        /// <summary>
        /// Se true, aplica a ponderação dos sumários na contagem da falta.
        /// </summary>
        public bool SumariosObrigatoriosFaltas { get; set; }

        public int NumeroMaximoDiasParaFazerSumario { get; set; }
        public int NumeroMaximoMinutosParaFazerSumario { get; set; }
        public bool ProfessorPodeApagarSumario { get; set; }
        public bool ProfessorPodeMudarModuloSumario { get; set; }
        public bool DCPodeMexerSumarios { get; set; }
        public bool UsarGamaIPs { get; set; }
        public bool LimitarSumariosAosTemposModulos { get; set; }
        public bool ConfigurarTipoSumario { get; set; }
        public bool SumariosFCTPorAluno { get; set; }
        public bool SumariosPAPPorAluno { get; set; }
        public bool TotalFaltasPorAnoLectivo { get; set; }
        public bool ProfessorPodeApagarFaltas { get; set; }
        public bool DTPodeMarcarFaltas { get; set; }
        public bool FaltasRecupParaLimiteFaltas { get; set; }
        /// <summary>
        /// Copied unchanged as an integer by GetConfigProfissional; no code here interprets its
        /// values.
        /// </summary>
        public int TipoMXPortaria235 { get; set; }
        public bool OrdemNaturalModulos { get; set; }
        public bool DCMexeHabilitacoes { get; set; }
        public bool DCMexeAreaAdministrativa { get; set; }
        #endregion
    }
}
