/*
 * Kinds of minutes; council minutes are stored as 1.
 */
namespace InovarDal.IdentOrmModel.Enums
{
    public enum TipoAta
    {
        Conselho = 1
    }
}
