/*
 * Reads school data: the full record of one school, whether a school is private by its code, and
 * the ids of all schools. TryGetDadosEscola returns the object it creates, whatever Carregar
 * finds. EB174 and EB199 read its name, address and contacts for their footers.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using InovarDal;
using InovarDal.IdentOrmModel;

namespace InovarServices.GLOBAL_
{
    public class EscolaService
    {
        public IdentEscola TryGetDadosEscola(int idEscola)
        {
            var escola = new IdentEscola();
            Ligacao.Carregar(escola, "SELECT * FROM Escolas WHERE Pk_Escola = @idEscola", new { idEscola });
            return escola;
        }

        public bool VerificaEscolaPrivada(string codigoEscola)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                return ligacao.ExecuteScalar<bool>("SELECT Privada FROM Escolas WHERE CodigoEscola = @codigoEscola", new { codigoEscola });
            }
        }

        public List<int> DaEscolasAtivasAgrpCombo()
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // Returns every row of Escolas, sorted by id.
                return ligacao.Query<int>("SELECT Pk_Escola FROM Escolas ORDER BY Pk_Escola").ToList();
            }
        }
    }
}
