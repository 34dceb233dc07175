/*
 * Builds the printable ata for one EquipaPedagogicaActa record with Crystal Reports and returns it
 * as a PDF or as a zipped Word file. The instance Print validates the request and hands its
 * options to the static Print, which EB111b also calls with its flag set to choose the other
 * layout. The static Print loads the minute, its classes, agenda and main rows, and composes the
 * date, time, room and period text. It builds the logo tables through CarregaLogotiposRelatorios
 * and TrataLogotipos, fills the formulas and subreports, then exports. GetNomePeriodoOuMomentoAtas
 * names the period and falls back to GetPeriodoParaAtas when no semester config or moment applies.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using InovarDal;
using InovarDal.DALENSINOBASICO;
using InovarDal.DataStructRegular;
using InovarDal.IdentOrmModel;
using InovarDal.IdentOrmModel.Atas;
using InovarMais.Core.Extensions;
using InovarMais.Core.Extensions.Collections;
using InovarMais.Core.Shared;
using InovarServices;
using InovarServices.DALDTOs;
using InovarServices.DALServices;
using InovarServices.EnsinoBasico;
using InovarServices.EnsinoBasico.Impressao;
using InovarServices.GLOBAL_;
using InovarServices.Semestres;
using galnevex.Services;
using galnevex.Services.Extensions;
using galnevex.Services.Reports.Extensions;
using galnevex.Services.Responses;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using InovarDal.IdentOrmModel.Enums;

namespace galnevex.Services.Reports.Reports
{
    /// <summary>
    /// Acts as a report printer through IReportPrinter: Opcoes and Campos tell the caller which
    /// options and fields a request needs, and Print turns a ReportPrintModel into a file.
    /// </summary>
    public class EB111 : IReportPrinter
    {
        /// <summary>
        /// Piece size handed to MidToList when the minute text is split. Each piece becomes one row
        /// of the subreport's one-column table, so the whole text reaches the report as several
        /// fields rather than one.
        /// </summary>
        public const int CHAR_LIMIT_TO_TEXT_TO_CRYSTALREPORTS = 65000;

        public string Nome => "Ata de conselho de turma";
        public string NomeReduzido { get; set; }

        public EB111()
        {
            // ToString is not overridden here, so it gives the full type name; EB111b's
            // constructor runs after this one and replaces the value.
            this.NomeReduzido = ReportsService.DevolveNomeRelatorioComCertificacao(ToString(), "EB111");
        }

        /// <summary>
        /// 08/11/1017 - Devolve a lista de opções para configurar a impressão do relatorio
        /// </summary>
        /// <param name="user"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public List<ReportOptionEnum> Opcoes(ReportUser user, ReportMenuParameters param)
        {
            // With no user or no menu parameters, no option is offered and the caller gets an
            // empty list.
            if (user == null || param == null)
            {
                return new List<ReportOptionEnum>();
            }

            var resultado = new List<ReportOptionEnum>()
            {
                ReportOptionEnum.NomeReduzidoDocente,
                ReportOptionEnum.Rodape,
                ReportOptionEnum.AtaFolhaSeparada,
                ReportOptionEnum.ComAnexos,
                ReportOptionEnum.Data_Hora,
                ReportOptionEnum.LogosUsamConfigGeral,
                ReportOptionEnum.AtasDisciplinasTurmas
            };

            // PDF_DOC is added only for administrators or for the teacher that
            // VerificaDirectorTumaDaTurma accepts for param.IdTurma; everyone else gets the seven
            // base options.
            if (user.IsAdmin || new TurmaServiceNovoLayout().VerificaDirectorTumaDaTurma(param.IdTurma, user.IdProfessor))
            {
                resultado.Add(ReportOptionEnum.PDF_DOC);
            }

            return resultado;
        }

        /// <summary>
        /// 08/11/1017 - Devolve a lista de campos obrigatorios para a impressão deste relatorio
        /// </summary>
        /// <returns></returns>
        public List<ReportCamposObrigatoriosEnum> Campos()
        {
            // Convocatoria is the one field CheckCanPrint must find filled before Print goes on.
            return new List<ReportCamposObrigatoriosEnum>()
            {
                ReportCamposObrigatoriosEnum.Convocatoria
            };
        }

        public Result<FileModel> Print(ReportPrintModel model)
        {
            // Validation runs first, against the fields from Campos; a failed check returns its
            // message and nothing is rendered.
            Result check = ReportsService.CheckCanPrint(model, Campos());
            if (!check.Ok)
            {
                return Result<FileModel>.FromError(check.Message);
            }

            // Delegates to the static overload with isEB111b left false, so the EB111_Acta layout
            // is used.
            FileModel file = EB111.Print(
                model.Options.IdAta,
                model.Options.AtaFolhaSeparada,
                model.Options.Rodape,
                model.Options.IdsDisciplinasTurmas,
                model.Options.IndicacaoAnexos,
                model.Options.DataHoraImpressao,
                model.Options.LogosUsamConfigGeral,
                model.Options.NomeReduzidoDocente,
                model.Options.Formato,
                this.NomeReduzido,
                model.Options.AnoLetivo);
            // The static Print leaves File null when the format is neither PDF nor DOC or when the
            // export yields no bytes, so both cases end here as an error.
            if (file.File == null || file.File.Length == 0)
            {
                return Result<FileModel>.FromError("Não foi possível gerar a convocatória.");
            }

            return Result<FileModel>.FromOk(file);
        }

        /// <summary>
        /// pkEquipa loads the EquipaPedagogicaActa and also drives the class, agenda and main-table
        /// queries. The record's own key then drives the attachment lookup and the period name.
        /// Returns a FileModel whose File stays null when nothing was exported.
        /// </summary>
        public static FileModel Print(int pkEquipa, bool folhaSeparada, bool comRodape, List<int> lPKOfertaCurricular, bool comAnexos, bool comDataImpressao, bool logosUsamConfigGeral, bool comNomeDocenteReduzido,
            DownloadContentType tipoImpressao, string nomeReduzidoRelatorio, int anoLetivo, bool isEB111b = false)
        {
            var utilService = new InovarServices.GLOBAL_.UtilService();
            var impressoesService = new ImpressoesService();

            var ataEntity = new EquipaPedagogicaActa(pkEquipa);
            List<int> lIdsTurmas = InovarServices.EnsinoBasico.Impressao.EB111.GetIdsTurmasEquipaPedagogica(pkEquipa);
            Tuple<List<string>, List<string>> nomeTurmasCursos = InovarServices.EnsinoBasico.Impressao.EB111.DaNomeTurmasECursos(lIdsTurmas);
            // A missing minute number prints as an empty field, so null never reaches ToCrystal.
            string numeroAta = ataEntity.NumeroAta == null ? "" : ataEntity.NumeroAta;
            DataTable tableOrdemTrabalhos = impressoesService.ImprimeMapa109(pkEquipa);
            // The main table query receives the chosen lPKOfertaCurricular ids and the
            // reduced-name flag; its rows feed the report body, and the agenda rows feed
            // CR_OrdemTrabalhos.
            DataTable dtRelatorio = impressoesService.ImprimirMapa111(pkEquipa, lIdsTurmas, lPKOfertaCurricular, comNomeDocenteReduzido);

            List<int> lIdFicheiros = InovarServices.EnsinoBasico.Impressao.EB111.GetIdsFicheirosEquipaPedActas(ataEntity.Pk_EquipaPedagogicaActas);
            var sAnexos = string.Empty;
            // Attachment descriptions are loaded only when the caller asked for them and the
            // minute has files; otherwise Anexos prints empty. Each description goes on its own
            // line.
            if (lIdFicheiros != null && lIdFicheiros.Any() && comAnexos)
            {
                List<string> lDescricoes = InovarServices.EnsinoBasico.Impressao.EB111.GetDescricaoFicheirosAta(lIdFicheiros);
                sAnexos = string.Join(Environment.NewLine, lDescricoes);
            }

            //força a turma para fazer o calculo do período
            int idTurma = lIdsTurmas.FirstOrDefault();
            // idTurma is the team's first class, or 0 when it has none; that one id decides the
            // period name, the funding check and the CEF flag below.
            string nomePeriodo = GetNomePeriodoOuMomentoAtas(idTurma, ataEntity.Data, AppItem.EnsinoBasico, ataEntity.Pk_EquipaPedagogicaActas, TipoAta.Conselho);
            // Hora must hold hours and minutes separated by a colon. For "14:30" the text is
            // PorExtenso2(14) lowered, then " horas e ", then PorExtenso2(30) lowered, then "
            // minutos"; anything after a second colon is ignored.
            string hora = utilService.PorExtenso2(ataEntity.Hora.Split(':')[0].ToInt()).ToLower() + " horas e " + utilService.PorExtenso2(ataEntity.Hora.Split(':')[1].ToInt()).ToLower() + " minutos";
            // A room is appended only when the minute has a positive room key and the lookup
            // returns a non-blank name; hora always holds the composed text by then, so the suffix
            // is added.
            if (ataEntity.Fk_SalaHasValue && ataEntity.Fk_Sala > 0)
            {
                string nomeSala = SalasService.HashSalasSimples(new[] { ataEntity.Fk_Sala }).Try(ataEntity.Fk_Sala, "");
                if (!string.IsNullOrWhiteSpace(nomeSala))
                {
                    hora += hora == "" ? "" : ", na sala " + nomeSala;
                }
            }

            // One lookup fetches both the president and secretary names; a key missing from the
            // result prints as an empty field through Try.
            Dictionary<int, string> hashNomesProf = InovarServices.EnsinoBasico.UtilService.HashNomesProfessores(new[] { ataEntity.Fk_Presidente, ataEntity.Fk_Secretario });

            // With no class (idTurma 0) the funding check is skipped; the result decides whether
            // the footer table gets the extra logo.
            bool isTurmaCursoFinanciadoPOPH = idTurma != default && new TurmaServiceNovoLayout().CheckTurmaFinanciadaPOPH(idTurma);
            // The original table feeds the footer subreport further down, while the header gets
            // the version adjusted by TrataLogotipos, so the two can show different logos.
            DataTable logosOriginais = CarregaLogotiposRelatorios();
            DataTable dtLogosRelatorio = TrataLogotipos(logosOriginais, logosUsamConfigGeral);

            var dadosEscola = DadosEscolaService.GetDadosEscola();

            ReportClass report = null;

            // The flag only picks which report class is filled; every formula and subreport name
            // set below is looked up by name and so must exist in both layouts.
            if(isEB111b)
            {
                report = new GalmelioAlunos.Relatorios.Crystal.EnsinoBasico.EB111b_Acta();
            }
            else
            {
				report = new GalmelioAlunos.Relatorios.Crystal.EnsinoBasico.EB111_Acta();
			}
            
            // The using block disposes the report even if a formula or export step throws; Close
            // is still called on the normal path.
            using (report) {
                report.Subreports["EB_Cabecalho_Oficial_1"].Database.Tables[0].SetDataSource(dtLogosRelatorio);
                report.Subreports["EB_Cabecalho_Oficial_1"].DataDefinition.FormulaFields["NomeEscola"].Text = dadosEscola.NomeImpressao.ToCrystal();
                report.DataDefinition.FormulaFields["AnoLectivo"].Text = ReportsService.GetAnoLetivoTexto(anoLetivo).ToCrystal();
                report.DataDefinition.FormulaFields["Periodo"].Text = nomePeriodo.ToCrystal();
                report.DataDefinition.FormulaFields["Turma"].Text = string.Join(", ", nomeTurmasCursos.Item1).ToCrystal();
                report.DataDefinition.FormulaFields["NomeCurso"].Text = string.Join(Environment.NewLine, nomeTurmasCursos.Item2).ToCrystal();
                report.DataDefinition.FormulaFields["NumeroAta"].Text = numeroAta.ToCrystal();
                report.DataDefinition.FormulaFields["Anexos"].Text = sAnexos.ToCrystal();
                report.Subreports["EB_Cabecalho_Oficial_1"].SetFormula("Cef", new TurmaServiceNovoLayout().VerificaTurmaCEF(idTurma));
                // Day, month and year are wrapped in quotes by hand instead of passed through
                // ToCrystal, making each one a string literal in its formula.
                report.DataDefinition.FormulaFields["DiadoMes"].Text = "'" + utilService.PorExtenso2(ataEntity.Data.Day).ToLower() + "'";
                report.DataDefinition.FormulaFields["Mes"].Text = "'" + utilService.DaNomeMes(ataEntity.Data.Month, false) + "'";
                report.DataDefinition.FormulaFields["Ano"].Text = "'" + utilService.PorExtenso2(ataEntity.Data.Year).ToLower() + "'";
                report.DataDefinition.FormulaFields["HoraActa"].Text = hora.ToCrystal();
                report.DataDefinition.FormulaFields["PresidenteEscola"].Text = hashNomesProf.Try(ataEntity.Fk_Presidente, "").ToCrystal();
                report.DataDefinition.FormulaFields["Secretario"].Text = hashNomesProf.Try(ataEntity.Fk_Secretario, "").ToCrystal();
                // Booleans are passed as their ToString text, True or False, for the report to
                // read as formula values.
                report.DataDefinition.FormulaFields["footer"].Text = comRodape.ToString();
                report.Subreports["CR_OrdemTrabalhos"].Database.Tables[0].SetDataSource(tableOrdemTrabalhos);
                report.Database.Tables[0].SetDataSource(dtRelatorio);
                // The minute body goes into its own one-column table, so long text reaches
                // Sub_AsuntosTratadosDeliberados as several rows. Each piece is trimmed, so spaces
                // at the cut points are lost.
                var dtExtenso = new DataTable();
                dtExtenso.Columns.Add("AssuntosTratadosActa", typeof(string));
                dtExtenso.AcceptChanges();
                foreach (string parte in ataEntity.Acta.MidToList(EB111.CHAR_LIMIT_TO_TEXT_TO_CRYSTALREPORTS))
                {
                    dtExtenso.Rows.Add(parte.Trim());
                }
                dtExtenso.AcceptChanges();
                report.Subreports["Sub_AsuntosTratadosDeliberados"].Database.Tables[0].SetDataSource(dtExtenso);
                report.DataDefinition.FormulaFields["CargoDireccao"].Text = dadosEscola.TipoOrgaoGestao.ToCrystal();
                report.DataDefinition.FormulaFields["EmDuasPaginas"].Text = folhaSeparada.ToString();
                // Copies the unadjusted logo table and adds a POPH column.
                // CarregaLogotiposRelatorios always adds exactly one row, so Rows[0] exists; the
                // column stays empty unless the class was found to be funded.
                DataTable dtPoph = logosOriginais.Copy();
                dtPoph.Columns.Add("POPH", typeof(byte[]));
                dtPoph.AcceptChanges();
                if (isTurmaCursoFinanciadoPOPH)
                {
                    dtPoph.Rows[0]["POPH"] = new ImagensService().DaLogotipoFundoSocialRelatoriosByte(1);
                }
                report.Subreports["Sub_EB_rodape_A4_vertical_3"].Database.Tables[0].SetDataSource(dtPoph);
                report.Subreports["Sub_EB_rodape_A4_vertical_3"].DataDefinition.FormulaFields["NomeMod"].Text = nomeReduzidoRelatorio.ToCrystal();
                report.Subreports["Sub_EB_rodape_A4_vertical_3"].DataDefinition.FormulaFields["MoradaEscola"].Text = (dadosEscola.Morada + " - " + dadosEscola.CodigoPostal).ToCrystal();
                report.Subreports["Sub_EB_rodape_A4_vertical_3"].DataDefinition.FormulaFields["TelEscola"].Text = dadosEscola.Telefone.ToCrystal();
                report.Subreports["Sub_EB_rodape_A4_vertical_3"].DataDefinition.FormulaFields["FaxEscola"].Text = dadosEscola.Fax.ToCrystal();
                report.Subreports["Sub_EB_rodape_A4_vertical_3"].DataDefinition.FormulaFields["EmailEscola"].Text = dadosEscola.Email.ToCrystal();
                report.Subreports["Sub_EB_rodape_A4_vertical_3"].DataDefinition.FormulaFields["MostraDataImpressao"].Text = comDataImpressao.ToString();

                // If tipoImpressao is neither PDF nor DOC, neither branch below runs and the empty
                // model is returned.
                FileModel modelReport = new FileModel();
                // PDF
                if (tipoImpressao == DownloadContentType.PDF)
                {
                    byte[] reportBytes = report.ExportToStream(ExportFormatType.PortableDocFormat).ToByteArray(8192);
                    // An export with no bytes leaves File and FileName unset, which the instance
                    // Print turns into an error.
                    if (reportBytes != null && reportBytes.Length > 0)
                    {
                        modelReport.File = reportBytes;
                        modelReport.FileName = nomeReduzidoRelatorio + ".pdf";
                    }
                }

                // DOC
                if (tipoImpressao == DownloadContentType.DOC)
                {
                    Stream stream = report.ExportToStream(ExportFormatType.WordForWindows);
                    if (stream != null && stream.Length > 0)
                    {
                        // The Word export is wrapped in a zip archive that holds the stream under
                        // a .doc extension, so the returned name ends in .zip.
                        modelReport.File = Zip.CompressStreamsToByteArray(
                            new List<Stream>() { stream }, ".doc");
                        modelReport.FileName = nomeReduzidoRelatorio + ".zip";
                    }
                }

                report.Close();

                return modelReport;
            }
        }

        /// <summary>
        /// When usaConfiguracaoGeral is false, the same table instance comes back untouched.
        /// Otherwise a copy is changed: SecretariaRegional is cleared, and each empty school slot
        /// takes the logo of the matching official slot. Example: with the school logo on the left
        /// and the ministry logo in the centre, EscolaCentro is empty and Centro is set, so the
        /// copy's EscolaCentro gets the ministry logo.
        /// </summary>
        public static DataTable TrataLogotipos(DataTable logosOriginais, bool usaConfiguracaoGeral)
        {
            if(!usaConfiguracaoGeral)
            {
                return logosOriginais;
            }

            var logos = logosOriginais.Copy();
            // An empty table is copied and returned as is; only the first row is ever adjusted.
            if (logos.Rows.Count > 0)
            {
                logos.Rows[0]["SecretariaRegional"] = null;
                if(logos.Rows[0]["EscolaEsquerda"] == DBNull.Value)
                {
                    logos.Rows[0]["EscolaEsquerda"] = logos.Rows[0]["Esquerda"];
                } 
                if(logos.Rows[0]["EscolaDireita"] == DBNull.Value)
                {
                    logos.Rows[0]["EscolaDireita"] = logos.Rows[0]["Direita"];
                }
                if(logos.Rows[0]["EscolaCentro"] == DBNull.Value)
                {
                    logos.Rows[0]["EscolaCentro"] = logos.Rows[0]["Centro"];
                }
            }
            return logos;
        }

        /// <summary>
        /// Builds a one-row table of logo bytes. The Escola columns hold only the school logo.
        /// Esquerda, Centro and Direita hold the official layout, where the ministry logo, applied
        /// after the school logo, takes over the slot its position names. Rows.Add fills columns by
        /// order, so adding or moving a column means changing that call too.
        /// </summary>
        private static DataTable CarregaLogotiposRelatorios()
        {
            DTOLogotiposRelatoriosByte dadosRelatorio = new ImagensService().DaLogotiposRelatoriosByte(1);
            DataTable dtLogosRelatorio = new DataTable();
            dtLogosRelatorio.Columns.Add("SecretariaRegional", typeof(byte[]));
            dtLogosRelatorio.Columns.Add("EscolaDireita", typeof(byte[]));
            dtLogosRelatorio.Columns.Add("EscolaEsquerda", typeof(byte[]));
            dtLogosRelatorio.Columns.Add("EscolaCentro", typeof(byte[]));
            dtLogosRelatorio.Columns.Add("Rodape", typeof(byte[]));
            dtLogosRelatorio.Columns.Add("Esquerda", typeof(byte[])); // logos oficiais, nos próximos 3 campos
            dtLogosRelatorio.Columns.Add("Centro", typeof(byte[]));
            dtLogosRelatorio.Columns.Add("Direita", typeof(byte[]));
            dtLogosRelatorio.AcceptChanges();
            byte[] SecretariaRegional = null, EscolaDireita = null, EscolaEsquerda = null, EscolaCentro = null, Esquerda = null, Centro = null, Direita = null, Rodape = null;

            // The school logo defaults to the centre slots. Position "E" or "D" moves it to that
            // side and clears both centre slots; any other position keeps it centred.
            if (dadosRelatorio.LogotipoEscolaNaImpressao)
            {
                EscolaCentro = dadosRelatorio.Logotipo_Escola;
                Centro = dadosRelatorio.Logotipo_Escola;
                if (dadosRelatorio.LogotipoEscola_Posicao == "E")
                {
                    EscolaEsquerda = dadosRelatorio.Logotipo_Escola;
                    Esquerda = dadosRelatorio.Logotipo_Escola;
                    EscolaCentro = null;
                    Centro = null;
                }
                else if (dadosRelatorio.LogotipoEscola_Posicao == "D")
                {
                    EscolaDireita = dadosRelatorio.Logotipo_Escola;
                    Direita = dadosRelatorio.Logotipo_Escola;
                    EscolaCentro = null;
                    Centro = null;
                }
            }
            // When shown, the ministry logo always fills SecretariaRegional; a position other than
            // E, C or D leaves the three official slots as the school step set them.
            if (dadosRelatorio.LogotipoMinisterioNaImpressao)
            {
                SecretariaRegional = dadosRelatorio.Logotipo_ME;
                if (dadosRelatorio.Logotipo_ME_Posicao == "E")
                    Esquerda = dadosRelatorio.Logotipo_ME;
                else if (dadosRelatorio.Logotipo_ME_Posicao == "C")
                    Centro = dadosRelatorio.Logotipo_ME;
                else if (dadosRelatorio.Logotipo_ME_Posicao == "D")
                    Direita = dadosRelatorio.Logotipo_ME;
            }

            if(dadosRelatorio.LogotipoFundoSocialEuropeuNaImpressao)
            {
                // Rodape is filled only when this flag is set and otherwise stays null.
                Rodape = dadosRelatorio.Logotipo_FundoSocialEuropeu;
            }

            dtLogosRelatorio.Rows.Add(SecretariaRegional, EscolaDireita, EscolaEsquerda, EscolaCentro, Rodape, Esquerda, Centro, Direita);
            dtLogosRelatorio.AcceptChanges();
            return dtLogosRelatorio;
        }

        /// <summary>
        /// When the class uses semesters, the moment stored for the minute wins, then the period
        /// that contains the date. With no semester config, or with neither found, the number from
        /// GetPeriodoParaAtas is turned into text through PeriodoToString.
        /// </summary>
        private static string GetNomePeriodoOuMomentoAtas(int idTurma, DateTime data, AppItem app, int idAta, TipoAta tipo)
        {

            ConfigTurmaAvaliacaoSemestres modelConfigSemestre = MomentosAvaliacaoHelper.GetConfigSeUsaSemestres(idTurma, app);
            if (modelConfigSemestre != null)
            {
                OrganizacaoPeriodo momento = AtasMomentoService.GetMomento(app, idAta, tipo);
                if (momento != null)
                {
                    return momento.Designacao;
                }

                OrganizacaoPeriodo periodo = MomentosAvaliacaoHelper.GetPeriodoFromData(modelConfigSemestre, data);
                if (periodo != null)
                {
                    return periodo.Designacao;
                }
            }

            return GetPeriodoParaAtas(app, idTurma, data).PeriodoToString(false);
        }

        /// <summary>
        /// Picks period 1, 2 or 3 from the class's evaluation config by comparing the date with the
        /// second and third period starts; no date yields more than 3.
        /// </summary>
        public static int GetPeriodoParaAtas(InovarMais.Core.Shared.AppItem app, int idTurma, DateTime data)
        {
            var configService = DadosExtraTurmaFactory.GetService(app);
            ConfigTurmaAvaliacao configTurmaAvaliacao = configService.Get<ConfigTurmaAvaliacao>(idTurma);

            // Only the dates are compared, so any time on the second period's start day already
            // goes on to period 2 or 3.
            if (data.Date < configTurmaAvaliacao.Inicio2P.Date)
            {
                return 1;
            }

            // Dates up to the day before the third period starts count as period 2; everything
            // later gives 3.
            if (data.IsBetween(configTurmaAvaliacao.Inicio2P, configTurmaAvaliacao.Inicio3P.AddDays(-1)))
            {
                return 2;
            }

            return 3;
        }
    }
}
