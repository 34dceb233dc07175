/*
 * Each class loads one name column by primary key from its _Misi table through Ligacao.Carregar.
 * The property stays null when the id has no row.
 */
namespace InovarDal.DALMISI
{
    public class Freguesias_Misi
    {
        public string Freguesia { get; set; }

        public Freguesias_Misi(int id)
        {
            Ligacao.Carregar(this, "SELECT Freguesia FROM Freguesias_Misi WHERE Pk_Freguesia = @id", new { id });
        }
    }

    public class Concelhos_Misi
    {
        public string Concelho { get; set; }

        public Concelhos_Misi(int id)
        {
            Ligacao.Carregar(this, "SELECT Concelho FROM Concelhos_Misi WHERE Pk_Concelho = @id", new { id });
        }
    }

    public class Distritos_Misi
    {
        public string Distrito { get; set; }

        public Distritos_Misi(int id)
        {
            Ligacao.Carregar(this, "SELECT Distrito FROM Distritos_Misi WHERE Pk_Distrito = @id", new { id });
        }
    }
}
