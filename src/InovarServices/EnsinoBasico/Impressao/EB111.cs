/*
 * Gathers the data for a class council minutes document: the classes tied to the minute, their
 * display and course names, and the files attached to it. The id lists come back sorted in
 * ascending order. A caller can pass the result of GetIdsTurmasEquipaPedagogica straight to
 * DaNomeTurmasECursos, and the result of GetIdsFicheirosEquipaPedActas to
 * GetDescricaoFicheirosAta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using InovarDal;

namespace InovarServices.EnsinoBasico.Impressao
{
    /// <summary>
    /// Dados da ata de conselho de turma
    /// </summary>
    public static class EB111
    {
        public static List<int> GetIdsTurmasEquipaPedagogica(int idAta)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                return ligacao.Query<int>("SELECT Fk_Turma FROM EquipaPedagogicaActasTurmas WHERE Fk_EquipaPedagogicaActas = @idAta ORDER BY Fk_Turma", new { idAta }).ToList();
            }
        }

        /// <summary>
        /// Os nomes das turmas (com o ano) e dos seus cursos
        /// </summary>
        public static Tuple<List<string>, List<string>> DaNomeTurmasECursos(List<int> idsTurmas)
        {
            var turmaService = new TurmaService();
            var curriculosService = new CurriculosService();
            // Item1 holds one name per id, in input order. Item2 drops repeated course names, so
            // two classes of the same course give one entry. Each id costs two separate lookups.
            return Tuple.Create(idsTurmas.Select(turmaService.DaNomeTurmaComAno).ToList(),
                idsTurmas.Select(x => curriculosService.DaCursoDaTurma(x).Nome).Distinct().ToList());
        }

        public static List<int> GetIdsFicheirosEquipaPedActas(int idAta)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                return ligacao.Query<int>("SELECT Pk_Ficheiro FROM FicheirosAtas WHERE Fk_EquipaPedagogicaActas = @idAta ORDER BY Pk_Ficheiro", new { idAta }).ToList();
            }
        }

        public static List<string> GetDescricaoFicheirosAta(List<int> idsFicheiros)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // Ordering by Pk_Ficheiro matches the order of GetIdsFicheirosEquipaPedActas, so
                // each description lines up with its id. An id with no row is simply absent, which
                // shortens the list.
                return ligacao.Query<string>("SELECT Descricao FROM FicheirosAtas WHERE Pk_Ficheiro IN @idsFicheiros ORDER BY Pk_Ficheiro", new { idsFicheiros }).ToList();
            }
        }
    }
}
