/*
 * Carries the school identity that GetDadosEscola assembles for report headers. Every string
 * property starts as an empty string, so a missing lookup leaves its text empty rather than null.
 */
namespace galnevex.Services.Reports
{
    public class Escola
    {
        /// <summary>
        /// Defaults to 1, the same school id that GetDadosEscola and GetConfig query.
        /// </summary>
        public int ID { get; set; } = 1;
        public string CodigoMISI { get; set; } = "";
        public string NIF { get; set; } = "";
        public int TipoContracto { get; set; }
        public string TipoChefeServicosAdministrativos { get; set; } = "";
        public string TipoOrgaoGestao { get; set; } = "";
        public string NomeOrgaoGestao { get; set; } = "";
        public string NomeChefeServicos { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Morada { get; set; } = "";
        public string CodigoPostal { get; set; } = "";
        public string Telefone { get; set; } = "";
        public string Telemovel { get; set; } = "";
        public string Fax { get; set; } = "";
        public string Email { get; set; } = "";
        public string Freguesia { get; set; } = "";
        public string Concelho { get; set; } = "";
        public string Distrito { get; set; } = "";
        public string NomeImpressao { get; set; } = "";
        public string LocalidadeImpressao { get; set; } = "";
        /// <summary>
        /// GetDadosEscola sets exactly one of Continente, Acores and Madeira from the region key.
        /// </summary>
        public bool Continente { get; set; }
        public bool Acores { get; set; }
        public bool Madeira { get; set; }
        public bool Privada { get; set; }

        /// <summary>
        /// GetDadosEscola does not set this, so it is null unless a caller fills it.
        /// </summary>
        public byte[] Logotipo { get; set; }
    }
}
