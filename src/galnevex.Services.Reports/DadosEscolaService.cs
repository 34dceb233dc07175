/*
 * Reads school identity and configuration for report headers from the stored records of school 1
 * and maps them into the Escola, Configuracoes and ConfiguracoesProfissional models.
 * GetDadosEscola copies the identity fields, then resolves optional foreign keys (contract type,
 * management titles, postal code, parish, municipality, district) into text, with the management
 * titles taken from a country-dependent source. GetConfig merges two configuration sources and
 * calls GetConfigProfissional only when the Profissional subsystem is present. All three methods
 * are static and the class has no fields, so no state is kept between calls.
 */
using galnevex.Services.Reports.Reports;
using InovarDal.DALENSINOBASICO;
using InovarDal.DALIDENT;
using InovarMais.Core.Shared;
using InovarServices;
using InovarServices.GLOBAL_;
using InovarServices.GLOBAL_.MISI;
using InovarServices.GLOBAL_.Profissional;

namespace galnevex.Services.Reports
{
    public class DadosEscolaService
    {
        /// <summary>
        /// Builds the Escola model for the school with id 1. Optional keys are tested through their
        /// HasValue flags before any lookup, and each lookup overwrites the Escola default only
        /// when it yields text, so missing data leaves empty strings rather than nulls.
        /// </summary>
        internal static Escola GetDadosEscola()
        {
            var ident = new EscolaService().TryGetDadosEscola(1);
            var data = new Escola
            {
                Nome = ident.NomeEscola,
                NomeImpressao = ident.NomeImpressao,
                CodigoMISI = ident.CodigoEscola,
                NomeOrgaoGestao = ident.NomeOrgaoGestao,
                Morada = ident.Morada,
                NomeChefeServicos = ident.NomeServicosAdm,
                LocalidadeImpressao = ident.LocalidadeImpressao,
                NIF = ident.Nif
            };

            //Tipo Contracto
            if (ident.Fk_TipoContratoMEHasValue)
            {
                // Left at 0 when the identity record has no contract type.
                data.TipoContracto = ident.Fk_TipoContratoME;
            }

            //Privada?
            var escolaService = new EscolaService();
            data.Privada = escolaService.VerificaEscolaPrivada(ident.CodigoEscola);
            // When the country is Country.Cv, both management titles are taken as text straight
            // from the identity record. For any other country they are looked up by foreign key,
            // and the Descricao of the Sae and OrgaoGestao records is used.
            if (Culture.GetCountry() == Culture.Country.Cv)
            {
                data.TipoChefeServicosAdministrativos = ident.TipoServicoAdministrativo;
                data.TipoOrgaoGestao = ident.TipoOrgaoGestao;
            }
            else
            {
                var sae = new Sae(ident.Fk_ServicosAdm);
                data.TipoChefeServicosAdministrativos = sae.Descricao;
                var og = new OrgaoGestao(ident.Fk_OrgaoGestao);
                data.TipoOrgaoGestao = og.Descricao;
            }
            
            //Codigo Postal
            if (ident.Fk_CodigoPostalHasValue)
            {
                var codigoPostalService = new CodigoPostalService();
                var cp = codigoPostalService.GetCodigoPostal(ident.Fk_CodigoPostal);
                // When no postal code record is found, CodigoPostal keeps its empty default.
                if (cp != null)
                {
                    var codigo4 = "";
                    var codigo3 = "";
                    var localidade = "";

                    var codigoPostal = "";
                    if (cp.Codigo4Dig != null)
                    {
                        codigo4 = cp.Codigo4Dig;
                    }

                    if (cp.Codigo3Dig != null)
                    {
                        codigo3 = cp.Codigo3Dig;
                    }

                    if (cp.Localidade != null)
                    {
                        localidade = cp.Localidade;
                    }

                    // Null parts count as empty. Example: Codigo4Dig "4700", Codigo3Dig "123",
                    // Localidade "Sede" gives "4700-123 Sede"; a null Codigo3Dig gives "4700
                    // Sede"; a null Localidade leaves a trailing space, "4700-123 ".
                    codigoPostal = codigo4;

                    if (codigo3 != "")
                    {
                        codigoPostal = codigoPostal + "-" + codigo3;
                    }

                    codigoPostal += " " + localidade;

                    data.CodigoPostal = codigoPostal;
                }
            }

            data.Telefone = ident.Telefone;
            data.Telemovel = ident.Telemovel;
            data.Fax = ident.Fax;
            data.Email = ident.Email;

            //Freguesia
            if (ident.Fk_FreguesiaHasValue)
            {
                var fm = new InovarDal.DALMISI.Freguesias_Misi(ident.Fk_Freguesia);
                // A blank name keeps the empty default. Concelho and Distrito below follow the
                // same rule.
                if (!string.IsNullOrWhiteSpace(fm.Freguesia))
                {
                    data.Freguesia = fm.Freguesia;
                }
            }
            //Concelho
            if (ident.Fk_ConcelhoHasValue)
            {
                var fc = new InovarDal.DALMISI.Concelhos_Misi(ident.Fk_Concelho);
                if (!string.IsNullOrWhiteSpace(fc.Concelho))
                {
                    data.Concelho = fc.Concelho;
                }
            }
            //Distrito
            if (ident.Fk_DistritoHasValue)
            {
                var fd = new InovarDal.DALMISI.Distritos_Misi(ident.Fk_Distrito);
                if (!string.IsNullOrWhiteSpace(fd.Distrito))
                {
                    data.Distrito = fd.Distrito;
                }
            }
            // An Fk_Dre of 6 sets Acores and 7 sets Madeira; any other value leaves both false and
            // Continente true, so exactly one of the three flags is true.
            data.Acores = ident.Fk_Dre == 6;
            data.Madeira = ident.Fk_Dre == 7;
            data.Continente = !data.Acores & !data.Madeira;
            return data;
        }

        /// <summary>
        /// Combines the Configuracao row for Fk_Escola 1 with the EnsinoBasico school settings for
        /// id 1 and copies only three values from them. ConfigProfissional is filled only for
        /// schools that have the Profissional subsystem.
        /// </summary>
        internal static Configuracoes GetConfig()
        {
            var c = new Configuracao(Configuracao.Columns.Fk_Escola,1);
            
            var escola =new InovarServices.EnsinoBasico.Configuracao.Escola();
            var configE =escola.Listar(1);
            
            var data = new Configuracoes
            {
                NumeroNaPautaProcesso = c.NumeroNaPautaProcesso,
                OrdenarPautasAlfabeticamente = c.OrdenarPautasAlfabeticamente,
                CalculaContagemPelasHoras = configE.CalculaContagemPelasHoras
            };

            // When this check is false, ConfigProfissional stays null in the result.
            if (SubSistema.TemProfissional(false))
            {
               data.ConfigProfissional = DadosEscolaService.GetConfigProfissional();
            }

            return data;
        }

        /// <summary>
        /// Copies ProfisionalService.GetConfig(1) one field at a time. A new setting has to be
        /// added both to ConfiguracoesProfissional and to this initializer, otherwise it keeps its
        /// default.
        /// </summary>
        internal static ConfiguracoesProfissional GetConfigProfissional()
        {
            var c = ProfisionalService.GetConfig(1);
            return new ConfiguracoesProfissional
            {
                AnoCurricular123 = c.AnoCurricular123,
                ConfigurarTipoSumario = c.ConfigurarTipoSumario,
                DCMexeAreaAdministrativa = c.DCMexeAreaAdministrativa,
                DCMexeHabilitacoes = c.DCMexeHabilitacoes,
                DCPodeMexerSumarios = c.DCPodeMexerSumarios,
                DTPodeMarcarFaltas = c.DTPodeMarcarFaltas,
                FaltasRecupParaLimiteFaltas = c.FaltasRecupParaLimiteFaltas,
                LimitarSumariosAosTemposModulos = c.LimitarSumariosAosTemposModulos,
                NumeroMaximoDiasParaFazerSumario = c.NumeroMaximoDiasParaFazerSumario,
                NumeroMaximoMinutosParaFazerSumario = c.NumeroMaximoMinutosParaFazerSumario,
                NumeroNaPautaProcesso = c.NumeroNaPautaProcesso,
                OrdemNaturalModulos = c.OrdemNaturalModulos,
                OrdemPautasAlfabetica = c.OrdemPautasAlfabetica,
                ProfessorPodeApagarFaltas = c.ProfessorPodeApagarFaltas,
                ProfessorPodeApagarSumario = c.ProfessorPodeApagarSumario,
                ProfessorPodeMudarModuloSumario = c.ProfessorPodeMudarModuloSumario,
                SumariosFCTPorAluno = c.SumariosFCTPorAluno,
                SumariosObrigatoriosFaltas = c.SumariosObrigatoriosFaltas,
                SumariosPAPPorAluno = c.SumariosPAPPorAluno,
                TipoMXPortaria235 = c.TipoMXPortaria235,
                TotalFaltasPorAnoLectivo = c.TotalFaltasPorAnoLectivo,
                UsarGamaIPs = c.UsarGamaIPs
            };
        }
    }
}
