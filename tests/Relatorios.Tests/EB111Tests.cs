using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using galnevex.Services.Reports;
using galnevex.Services.Reports.Reports;
using InovarMais.Core.Shared;
using Xunit;

namespace Relatorios.Tests
{
    public class EB111Tests : BaseDados
    {
        /// <summary>
        /// School year 2024 is expected to print as "2024/2025", and IndicacaoAnexos makes the
        /// attachments line appear.
        /// </summary>
        private static ReportOptionsModel Ata(int idAta) => new ReportOptionsModel { IdAta = idAta, AnoLetivo = 2024, IndicacaoAnexos = true };

        [Fact]
        public void EB111_ImprimeAAtaDoConselhoDeTurma()
        {
            var ficheiro = Imprimir("EB111", Ata(1));
            Assert.Equal("EB111.pdf", ficheiro.FileName);
            var texto = Texto(ficheiro.File);
            foreach (var esperado in new[] { "NomeEscola: Agrupamento de Escolas de Braga", "AnoLectivo: 2024/2025", "Periodo: 1.º Período", "Turma: 7.º A",
                "NomeCurso: Ensino Básico - 3.º Ciclo", "NumeroAta: 3", "Anexos: Grelha de avaliação intercalar", "DiadoMes: cinco", "Mes: outubro",
                "Ano: dois mil e vinte e quatro", "HoraActa: catorze horas e trinta minutos, na sala B12", "PresidenteEscola: Ana Maria Silva",
                "Secretario: João Pedro Costa", "1 | Avaliação intercalar dos alunos", "2 | Outros assuntos", "Matemática | João Pedro Costa",
                "Português | Ana Maria Silva", "O conselho de turma analisou", "CargoDireccao: Diretor", "MoradaEscola: Rua X - 4700-123 Braga",
                "TelEscola: 253000111", "FaxEscola: 253000112", "EmailEscola: geral@aebraga.pt" })
            {
                Assert.Contains(esperado, texto);
            }
        }

        [Fact]
        public void EB111b_ImprimeComNomesReduzidosSoAsDisciplinasPedidas()
        {
            var opcoes = Ata(2);
            opcoes.NomeReduzidoDocente = true;
            opcoes.IdsDisciplinasTurmas = new List<int> { 5 };
            var ficheiro = Imprimir("EB111b", opcoes);
            Assert.Equal("EB111b.pdf", ficheiro.FileName);
            var texto = Texto(ficheiro.File);
            Assert.Contains("EB111b_Acta", texto);
            // The reduced name drops the middle name ("João Pedro Costa" in the full layout), and
            // asking only for subject 5 leaves Português out.
            Assert.Contains("Matemática | João Costa", texto);
            Assert.DoesNotContain("Português", texto);
        }

        /// <summary>
        /// Minute 2 first shows the semester that contains its date. The AtasMomentos row inserted
        /// next takes precedence over the semester. Moving minute 1 to 2025-04-21 and then
        /// 2025-04-22 puts it on either side of the 3rd-term start in the seed data.
        /// </summary>
        [Fact]
        public void Periodo_MomentoDaAtaSemestreDaDataOuPeriodoDaTurma()
        {
            Assert.Contains("Periodo: 2.º Semestre", Texto(Imprimir("EB111", Ata(2)).File));
            Executar("INSERT INTO AtasMomentos VALUES (1, 2, 1, 'Avaliação intercalar', 'AI')");
            Assert.Contains("Periodo: Avaliação intercalar", Texto(Imprimir("EB111", Ata(2)).File));
            Executar("UPDATE EquipaPedagogicaActas SET Data = '2025-04-21' WHERE Pk_EquipaPedagogicaActas = 1");
            Assert.Contains("Periodo: 2.º Período", Texto(Imprimir("EB111", Ata(1)).File));
            Executar("UPDATE EquipaPedagogicaActas SET Data = '2025-04-22' WHERE Pk_EquipaPedagogicaActas = 1");
            Assert.Contains("Periodo: 3.º Período", Texto(Imprimir("EB111", Ata(1)).File));
        }

        [Fact]
        public void DadosEscola_EmCaboVerdeOCargoDaDirecaoEODaPropriaEscola()
        {
            // With the default data the title prints as "Diretor"; with country Cv it comes from
            // the school's own TipoOrgaoGestao.
            Executar("UPDATE Configuracao SET Pais = 'Cv'; UPDATE Escolas SET TipoOrgaoGestao = 'Presidente da Comissão Diretiva'");
            Assert.Contains("CargoDireccao: Presidente da Comissão Diretiva", Texto(Imprimir("EB111", Ata(1)).File));
        }

        [Fact]
        public void TrataLogotipos_ComConfigGeralOsLogosDaEscolaVaziosFicamOsOficiais()
        {
            // Null cells added to the rows become DBNull, which is why the cleared slots are
            // compared with DBNull.Value.
            var logos = new DataTable();
            foreach (var coluna in new[] { "SecretariaRegional", "EscolaDireita", "EscolaEsquerda", "EscolaCentro", "Esquerda", "Centro", "Direita" })
            {
                logos.Columns.Add(coluna, typeof(byte[]));
            }
            byte[] escola = { 1 }, oficialEsquerda = { 2 }, oficialCentro = { 3 }, regional = { 4 };
            logos.Rows.Add(regional, null, escola, null, oficialEsquerda, oficialCentro, null);

            // With false the same table comes back untouched. With true the regional logo is
            // cleared, the filled left school logo is kept, the empty centre slot takes the
            // official Centro logo, and the right stays empty because the official right is empty
            // too.
            Assert.Same(logos, EB111.TrataLogotipos(logos, false));
            var linha = EB111.TrataLogotipos(logos, true).Rows[0];
            Assert.Equal(DBNull.Value, linha["SecretariaRegional"]);
            Assert.Equal(escola, linha["EscolaEsquerda"]);
            Assert.Equal(oficialCentro, linha["EscolaCentro"]);
            Assert.Equal(DBNull.Value, linha["EscolaDireita"]);
        }

        [Fact]
        public void EB111_EmWordDaUmZipComODoc()
        {
            var opcoes = Ata(1);
            opcoes.Formato = DownloadContentType.DOC;
            var ficheiro = Imprimir("EB111", opcoes);
            Assert.Equal("EB111.zip", ficheiro.FileName);
            using (var zip = new ZipArchive(new MemoryStream(ficheiro.File)))
            using (var doc = new StreamReader(zip.Entries.Single(e => e.FullName == "1.doc").Open(), Encoding.UTF8))
            {
                Assert.Contains("HoraActa: catorze horas e trinta minutos, na sala B12", doc.ReadToEnd());
            }
        }
    }
}
