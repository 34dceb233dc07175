/*
 * Reads one school's Configuracao row into a ConfiguracaoEscola. Only the flag that switches
 * counts from class periods to hours is loaded.
 */
using InovarDal;

namespace InovarServices.EnsinoBasico.Configuracao
{
    public class ConfiguracaoEscola
    {
        public bool CalculaContagemPelasHoras { get; set; }
    }

    public class Escola
    {
        public ConfiguracaoEscola Listar(int idEscola)
        {
            var config = new ConfiguracaoEscola();
            // The result of Carregar is not checked, so the object created above is returned
            // either way.
            Ligacao.Carregar(config, "SELECT CalculaContagemPelasHoras FROM Configuracao WHERE Fk_Escola = @idEscola", new { idEscola });
            return config;
        }
    }
}
