/*
 * Reads class headings for printing: the director's name, the class name prefixed by its year, the
 * course's start and end years and the course name. Each is one query on a fresh connection.
 */
using System.Collections.Generic;
using System.Linq;
using Dapper;
using InovarDal;
using InovarProfissionalDAL.DALDTOs;

namespace InovarProfissionalDAL.DAL
{
    public class TurmaService
    {
        public List<DTODirectorTurma> DaDadosDirectorTurma(int idTurma)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // The inner join gives an empty list when the class has no matching director.
                return ligacao.Query<DTODirectorTurma>("SELECT p.Nome FROM Turmas t JOIN Professores p ON p.Pk_Professor = t.Fk_DirectorTurma WHERE t.Pk_Turma = @idTurma", new { idTurma }).ToList();
            }
        }

        /// <summary>
        /// O nome da turma com o ano: 10.º TGPSI, ou 1.º TGPSI com os anos curriculares 1 a 3
        /// </summary>
        public string DaNomeDaTurma(int idTurma, bool anoCurricular123)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // With anoCurricular123 the year drops by 9, so Ano 10 becomes "1.º" and Ano 12
                // "3.º"; otherwise Ano stays. No row gives null.
                return ligacao.ExecuteScalar<string>("SELECT (Ano - CASE WHEN @anoCurricular123 THEN 9 ELSE 0 END) || '.º ' || Nome FROM Turmas WHERE Pk_Turma = @idTurma", new { idTurma, anoCurricular123 });
            }
        }

        /// <summary>
        /// Os anos de início e fim do curso da turma: 2023/2026
        /// </summary>
        public string DaAnoInicioFimCurso(int idTurma)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // In SQLite, || yields null when either year is null.
                return ligacao.ExecuteScalar<string>("SELECT AnoInicioCurso || '/' || AnoFimCurso FROM TurmasProfissional WHERE Fk_Turma = @idTurma", new { idTurma });
            }
        }
    }

    public class CursoService
    {
        public string DaNomeCursoPelaTurma(int idTurma)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                return ligacao.ExecuteScalar<string>("SELECT c.Nome FROM Turmas t JOIN Cursos c ON c.Pk_Curso = t.Fk_Curso WHERE t.Pk_Turma = @idTurma", new { idTurma });
            }
        }
    }
}
