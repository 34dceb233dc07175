/*
 * Loads one postal code record by its key.
 */
using InovarDal;

namespace InovarServices.GLOBAL_.MISI
{
    public class CodigoPostal
    {
        public string Codigo4Dig { get; set; }
        public string Codigo3Dig { get; set; }
        public string Localidade { get; set; }
    }

    public class CodigoPostalService
    {
        public CodigoPostal GetCodigoPostal(int id)
        {
            var cp = new CodigoPostal();
            // The result of Carregar decides the return: the filled object when it reports a row,
            // otherwise null.
            return Ligacao.Carregar(cp, "SELECT Codigo4Dig, Codigo3Dig, Localidade FROM CodigosPostais WHERE Pk_CodigoPostal = @id", new { id }) ? cp : null;
        }
    }
}
