/*
 * Queries behind numbered print maps, room names and report logos. Each runs through a Ligacao
 * helper on its own connection.
 */
using System.Collections.Generic;
using System.Data;
using InovarDal;
using InovarServices.DALDTOs;

namespace InovarServices.DALServices
{
    public class ImpressoesService
    {
        /// <summary>
        /// Mapa 109: os pontos da ordem de trabalhos da ata, por ordem
        /// </summary>
        public DataTable ImprimeMapa109(int idAta)
        {
            // Returns an empty table that keeps the Ordem and Descricao columns when the minute
            // has no items.
            return Ligacao.Tabela("SELECT Ordem, Descricao FROM OrdemTrabalhos WHERE Fk_EquipaPedagogicaActas = @idAta ORDER BY Ordem", new { idAta });
        }

        /// <summary>
        /// Mapa 111: o conselho de turma, disciplina e professor (só as disciplinas-turma da lista, quando tem alguma)
        /// </summary>
        public DataTable ImprimirMapa111(int idAta, List<int> turmas, List<int> idsDisciplinasTurma, bool nomeReduzido)
        {
            // A null list counts as empty, and an empty list means no filter: @todas is then true
            // and every subject of the classes is listed.
            var ids = idsDisciplinasTurma ?? new List<int>();
            // nomeReduzido picks the teacher's short name. Rows are sorted by subject, then by
            // full teacher name.
            return Ligacao.Tabela(@"SELECT d.Nome AS Disciplina, CASE WHEN @nomeReduzido THEN p.NomeReduzido ELSE p.Nome END AS Professor
                FROM DisciplinasTurma dt JOIN Disciplinas d ON d.Pk_Disciplina = dt.Fk_Disciplina JOIN Professores p ON p.Pk_Professor = dt.Fk_Professor
                WHERE dt.Fk_Turma IN @turmas AND (@todas OR dt.Pk_DisciplinaTurma IN @ids) ORDER BY d.Nome, p.Nome",
                new { turmas, ids, todas = ids.Count == 0, nomeReduzido });
        }
    }

    public static class SalasService
    {
        public static Dictionary<int, string> HashSalasSimples(IEnumerable<int> idsSalas)
        {
            // Ids with no room row are simply absent from the result.
            return Ligacao.Dicionario("SELECT Pk_Sala, Nome FROM Salas WHERE Pk_Sala IN @idsSalas", new { idsSalas });
        }
    }

    public class ImagensService
    {
        public DTOLogotiposRelatoriosByte DaLogotiposRelatoriosByte(int idEscola)
        {
            var logos = new DTOLogotiposRelatoriosByte();
            // With no logos row, every field keeps its default: flags false, images and positions
            // null.
            Ligacao.Carregar(logos, "SELECT * FROM LogotiposRelatorios WHERE Fk_Escola = @idEscola", new { idEscola });
            return logos;
        }

        public byte[] DaLogotipoFundoSocialRelatoriosByte(int idEscola)
        {
            return DaLogotiposRelatoriosByte(idEscola).Logotipo_FundoSocialEuropeu;
        }
    }
}
