/*
 * School identification record: printable names, contacts and foreign keys into the
 * administrative-services, management-body and location lookup tables.
 */
namespace InovarDal.IdentOrmModel
{
    /// <summary>
    /// Linha da tabela Escolas (identificação da escola)
    /// </summary>
    public class IdentEscola
    {
        public string NomeEscola { get; set; }
        public string NomeImpressao { get; set; }
        public string CodigoEscola { get; set; }
        public string NomeOrgaoGestao { get; set; }
        public string Morada { get; set; }
        public string NomeServicosAdm { get; set; }
        public string LocalidadeImpressao { get; set; }
        public string Nif { get; set; }
        public string TipoServicoAdministrativo { get; set; }
        public string TipoOrgaoGestao { get; set; }
        public string Telefone { get; set; }
        public string Telemovel { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// These three keys have no HasValue flag, so a missing key reads as 0.
        /// </summary>
        public int Fk_ServicosAdm { get; set; }
        public int Fk_OrgaoGestao { get; set; }
        public int Fk_Dre { get; set; }
        public int Fk_TipoContratoME { get; set; }
        /// <summary>
        /// Each XHasValue flag pairs with the Fk_X before it, following Ligacao.Carregar's
        /// convention: it is true only when the key was read non-null, so 0 with a false flag means
        /// no value.
        /// </summary>
        public bool Fk_TipoContratoMEHasValue { get; set; }
        public int Fk_CodigoPostal { get; set; }
        public bool Fk_CodigoPostalHasValue { get; set; }
        public int Fk_Freguesia { get; set; }
        public bool Fk_FreguesiaHasValue { get; set; }
        public int Fk_Concelho { get; set; }
        public bool Fk_ConcelhoHasValue { get; set; }
        public int Fk_Distrito { get; set; }
        public bool Fk_DistritoHasValue { get; set; }
    }
}
