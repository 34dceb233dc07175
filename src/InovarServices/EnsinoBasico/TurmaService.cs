/*
 * Small lookups on a class: its class director, its display name with year and its course, plus
 * the active school year. The name and course lookups feed EB111.DaNomeTurmasECursos.
 * GetDirectorTurma and DaCursoDaTurma return the object they create, filled by Ligacao.Carregar.
 */
using System;
using Dapper;
using InovarDal;

namespace InovarServices.EnsinoBasico
{
    public class Professor
    {
        public string Nome { get; set; }
    }

    public class Curso
    {
        public string Nome { get; set; }
    }

    public class TurmaService
    {
        public static Professor GetDirectorTurma(int idTurma)
        {
            var director = new Professor();
            // The director is found through the class's Fk_DirectorTurma; only the name is loaded.
            Ligacao.Carregar(director, "SELECT p.Nome FROM Turmas t JOIN Professores p ON p.Pk_Professor = t.Fk_DirectorTurma WHERE t.Pk_Turma = @idTurma", new { idTurma });
            return director;
        }

        /// <summary>
        /// O nome da turma com o ano: 7.º A
        /// </summary>
        public string DaNomeTurmaComAno(int idTurma)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // Yields text such as 7.º A. ExecuteScalar gives null when no class has this id.
                return ligacao.ExecuteScalar<string>("SELECT Ano || '.º ' || Nome FROM Turmas WHERE Pk_Turma = @idTurma", new { idTurma });
            }
        }
    }

    public class CurriculosService
    {
        public Curso DaCursoDaTurma(int idTurma)
        {
            var curso = new Curso();
            Ligacao.Carregar(curso, "SELECT c.Nome FROM Turmas t JOIN Cursos c ON c.Pk_Curso = t.Fk_Curso WHERE t.Pk_Turma = @idTurma", new { idTurma });
            return curso;
        }
    }

    public class ProfessorService
    {
    }

    public class ProfessorServiceNovoLayout
    {
    }

    public class AnoLectivoService
    {
        public int DaPKAnoLectivoActivo(int idEscola)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // The active year is the latest year whose first period has already started by
                // today. If the newest year's first period begins after today, the previous year
                // is returned. MAX over no rows gives null, which becomes 0.
                return ligacao.ExecuteScalar<int?>("SELECT MAX(AnoLetivo) FROM PeriodosAnoLectivo WHERE Periodo = 1 AND Inicio <= @hoje",
                    new { hoje = DateTime.Today.ToString("yyyy-MM-dd") }) ?? 0;
            }
        }
    }
}
