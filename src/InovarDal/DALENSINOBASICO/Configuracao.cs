/*
 * Loads the school's Configuracao row through Ligacao.Carregar, filtering on a column picked from
 * Columns. When no row matches, the properties keep their defaults.
 */
namespace InovarDal.DALENSINOBASICO
{
    /// <summary>
    /// Linha da tabela Configuracao da escola
    /// </summary>
    public class Configuracao
    {
        public enum Columns
        {
            Fk_Escola
        }

        public string Pais { get; set; }
        public bool NumeroNaPautaProcesso { get; set; }
        public bool OrdenarPautasAlfabeticamente { get; set; }
        public bool TemProfissional { get; set; }

        public Configuracao(Columns coluna, int valor)
        {
            // The column text comes from the enum, not from callers.
            Ligacao.Carregar(this, "SELECT * FROM Configuracao WHERE " + coluna + " = @valor", new { valor });
        }
    }
}
