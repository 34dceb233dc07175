/*
 * Holds school-wide settings as a flat set of flags, limits, texts and integration values that
 * report code reads. DadosEscolaService.GetConfig builds one, copying only NumeroNaPautaProcesso,
 * OrdenarPautasAlfabeticamente and CalculaContagemPelasHoras from stored configuration, and
 * attaches a ConfiguracoesProfissional when the Profissional subsystem is present; every other
 * property keeps its type default (false, 0 or null) in that result. NumeroNaPautaProcesso and
 * SumariosObrigatoriosFaltas also exist on ConfiguracoesProfissional, whose copies are loaded from
 * a separate source, so the two can disagree.
 */
using System;
using InovarMais.Core;

namespace galnevex.Services.Reports
{
    public class Configuracoes
    {
        /// <summary>
        /// Filled by GetConfig from the Configuracao row selected for school 1, together with
        /// OrdenarPautasAlfabeticamente below.
        /// </summary>
        public bool NumeroNaPautaProcesso { get; set; }
        public bool OrdenarPautasAlfabeticamente { get; set; }
        public bool MostraCFNasPautas { get; set; }
        public int NumeroMaximoDiasParaFazerSumarioNaoLetivo { get; set; }
        public int NumeroMaximoMinutosParaFazerSumarioNaoLetivo { get; set; }
        public bool RestringeDatasSumario { get; set; }
        public bool VeSeAlunoJaTemSumario { get; set; }

        public bool UsaSumarios { get; set; }
        public bool NaoNumeradosAtividades { get; set; }

        /// <summary>
        /// Se true, aplica a ponderação dos sumários na contagem da falta.
        /// </summary>
        public bool SumariosObrigatoriosFaltas { get; set; }
        public bool DTPodeJustificarFaltasTodosPeriodos { get; set; }

        /// <summary>
        /// Filled by GetConfig from the EnsinoBasico school settings returned by Listar(1), not
        /// from the Configuracao row that supplies the two flags above.
        /// </summary>
        public bool CalculaContagemPelasHoras { get; set; }


        //ENSINO BASICO
        public string TituloRodape { get; set; }
        public string TextoRodapeBoletimMatriculas { get; set; }
        public string TextoTopoBoletim { get; set; }
        public bool PermiteImpressoesWord { get; set; }
        public bool PermiteImpressoesExcel { get; set; }
        //PROFISSIONAL

        public bool TotalAulasFaltasPorPeriodo { get; set; }
        public String AverbamentoFinalNovoAno { get; set; }
        public bool ParticipantesConsultamAtas { get; set; }
        public bool RestringeAplicacaoDTeAdmin { get; set; }
        public bool ConvocatoriaReunioesDT { get; set; }
        public bool PDAsPriCicloPorDisciplina { get; set; }
        public bool ApenasAdminNaAreaGestao { get; set; }
        public bool UtilizadoresPodemEditarEmail { get; set; }
        public bool FSEControlaNIBs { get; set; }
        public bool UsaCriteriosV2 { get; set; }
        public bool CalcularCIFRM { get; set; }
        public bool DL54ConselhoTurmaRTP { get; set; }
        public bool UsaProgramaInovarPessoal { get; set; }
        public bool UsaProgramaInovarRh { get; set; }

        public bool AcessoPorProcessoBloqueado { get; set; }
        //  PERMISSÕES

        public bool PermiteEE { get; set; }
        public bool PermiteEEInst { get; set; }
        public bool PermiteAluno { get; set; }
        public bool PermiteAlunoInst { get; set; }
        public bool PermiteMae { get; set; }
        public bool PermiteMaeInst { get; set; }
        public bool PermitePai { get; set; }
        public bool PermitePaiInst { get; set; }

        public bool UsaSige3 { get; set; }
        public string Sige3WebServiceURL { get; set; }
        public string URLSige { get; set; }
        public bool UsaInovarSIGE { get; set; }
        public string EndPointParaInovarSIGE { get; set; }
        public string KeyPermissaoInovarSIGE { get; set; }
        public string EndPointInovarSIGE { get; set; }
        public string KeyEndPointInovarSIGE { get; set; }
        public bool PermissaoEdubox { get; set; }
        public string ChaveEdubox { get; set; }

        public bool PermissaoRepAvals { get; set; }
        public string ChaveRepAvals { get; set; }
        public string URLRepAvals { get; set; }
        public String Smtp { get; set; }
        public String LoginSMTP { get; set; }
        public String PasswSMTP { get; set; }
        /// <summary>
        /// Kept as text, so whoever opens the connection has to parse it into a numeric port.
        /// </summary>
        public String PortaSMTP { get; set; }
        public Boolean SMTPEnableSSL { get; set; }
        public string EmailRemetente { get; set; }

        /// <summary>
        /// Starts false explicitly, as does UsaGoogleSignIn below; GetConfig sets neither, so both
        /// are false in the object it returns.
        /// </summary>
        public Boolean EnableSingleSession { get; set; } = false;
        
        public Boolean UsaGoogleSignIn { get; set; } = false;
        public string VersaoInstalada { get; set; }
        public string VersaoDisponivel { get; set; }
        /// <summary>
        /// Null unless SubSistema.TemProfissional(false) is true when GetConfig runs, so readers
        /// must check for null before using it.
        /// </summary>
        public ConfiguracoesProfissional ConfigProfissional { get; set; }

    }
}
