using Dapper;
using InovarDal;

namespace InovarServices.EnsinoBasico
{
    public class BotaoImpressaoService
    {
        /// <summary>
        /// O nome certificado guardado para o relatório, ou null
        /// </summary>
        public string Get_ButtonCertified(string chave)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                return ligacao.ExecuteScalar<string>("SELECT NomeCertificado FROM BotaoImpressao WHERE Chave = @chave", new { chave });
            }
        }
    }
}
