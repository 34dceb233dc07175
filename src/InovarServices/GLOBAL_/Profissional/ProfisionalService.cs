/*
 * Reads the settings of the professional courses area and the period dates of a school year.
 * GetConfig maps a school's whole ConfiguracoesProfissional row onto ConfiguracaoProfissional by
 * column name. That class holds the summary, absence and permission rules.
 * DaDatasPeriodosAnoLectivo maps each period number to its start and end dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using InovarDal;

namespace InovarServices.GLOBAL_.Profissional
{
    /// <summary>
    /// Linha da tabela ConfiguracoesProfissional
    /// </summary>
    public class ConfiguracaoProfissional
    {
        public bool NumeroNaPautaProcesso { get; set; }
        public bool AnoCurricular123 { get; set; }
        public bool OrdemPautasAlfabetica { get; set; }
        public bool SumariosObrigatoriosFaltas { get; set; }
        /// <summary>
        /// Day and minute limits are plain integers with no range checked here.
        /// </summary>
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
        public int TipoMXPortaria235 { get; set; }
        public bool OrdemNaturalModulos { get; set; }
        public bool DCMexeHabilitacoes { get; set; }
        public bool DCMexeAreaAdministrativa { get; set; }
        public bool SumariosPorHoraInicioFim { get; set; }
    }

    public static class ProfisionalService
    {
        public static ConfiguracaoProfissional GetConfig(int idEscola)
        {
            var config = new ConfiguracaoProfissional();
            // The object created here is returned whatever Carregar reports about finding a row.
            Ligacao.Carregar(config, "SELECT * FROM ConfiguracoesProfissional WHERE Fk_Escola = @idEscola", new { idEscola });
            return config;
        }
    }

    public static class ProfissionalAnoLectivoService
    {
        /// <summary>
        /// Datas de início e fim de cada período do ano letivo
        /// </summary>
        public static Dictionary<int, Tuple<DateTime, DateTime>> DaDatasPeriodosAnoLectivo(int anoLetivo)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // Periodo is read as long and cast to int for the dictionary key. Two rows with
                // the same period number make ToDictionary throw an ArgumentException.
                return ligacao.Query<(long Periodo, string Inicio, string Fim)>("SELECT Periodo, Inicio, Fim FROM PeriodosAnoLectivo WHERE AnoLetivo = @anoLetivo", new { anoLetivo })
                    .ToDictionary(p => (int)p.Periodo, p => Tuple.Create(DateTime.Parse(p.Inicio), DateTime.Parse(p.Fim)));
            }
        }
    }
}
