/*
 * Data carriers for report printing: the school's logo images with their show flags and positions,
 * and a parents' meeting record.
 */
using System;
using InovarMais.Core.Shared;

namespace InovarServices.DALDTOs
{
    public class DTOLogotiposRelatoriosByte
    {
        public bool LogotipoEscolaNaImpressao { get; set; }
        /// <summary>
        /// When ImagensService fills this, the image bytes stay null if the row is missing or the
        /// column is null, since Ligacao.Carregar skips null columns.
        /// </summary>
        public byte[] Logotipo_Escola { get; set; }
        public string LogotipoEscola_Posicao { get; set; }
        public bool LogotipoMinisterioNaImpressao { get; set; }
        public byte[] Logotipo_ME { get; set; }
        public string Logotipo_ME_Posicao { get; set; }
        public bool LogotipoFundoSocialEuropeuNaImpressao { get; set; }
        public byte[] Logotipo_FundoSocialEuropeu { get; set; }
    }

    /// <summary>
    /// Reunião com os encarregados de educação da turma
    /// </summary>
    public class DTOReuniaoEncarregadoEducacao
    {
        public int Pk_Reuniao { get; set; }
        public AppItem Aplicacao { get; set; }
        public DateTime Data { get; set; }
        public string Hora { get; set; }
        public string Local { get; set; }
        public string OrdemTrabalhos { get; set; }
        public string Acta { get; set; }
        public string Anexos { get; set; }
    }
}
