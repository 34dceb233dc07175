/*
 * Maps teacher ids to their names with a single query over the given ids.
 */
using System.Collections.Generic;
using InovarDal;

namespace InovarServices.EnsinoBasico
{
    public class UtilService
    {
        public static Dictionary<int, string> HashNomesProfessores(IEnumerable<int> idsProfessores)
        {
            return Ligacao.Dicionario("SELECT Pk_Professor, Nome FROM Professores WHERE Pk_Professor IN @idsProfessores", new { idsProfessores });
        }
    }
}
