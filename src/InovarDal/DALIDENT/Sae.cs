namespace InovarDal.DALIDENT
{
    /// <summary>
    /// Tipo de serviços de administração escolar
    /// </summary>
    public class Sae
    {
        public string Descricao { get; set; }

        public Sae(int id)
        {
            Ligacao.Carregar(this, "SELECT Descricao FROM Sae WHERE Pk_Sae = @id", new { id });
        }
    }

    /// <summary>
    /// Tipo de órgão de gestão
    /// </summary>
    public class OrgaoGestao
    {
        public string Descricao { get; set; }

        public OrgaoGestao(int id)
        {
            Ligacao.Carregar(this, "SELECT Descricao FROM OrgaoGestao WHERE Pk_OrgaoGestao = @id", new { id });
        }
    }
}
