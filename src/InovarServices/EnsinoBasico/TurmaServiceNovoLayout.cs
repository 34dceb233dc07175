/*
 * Yes/no checks on a class's director, funding flag and type, plus loading one parents' meeting
 * record. Each method opens its own connection.
 */
using System;
using Dapper;
using InovarDal;
using InovarServices.DALDTOs;

namespace InovarServices.EnsinoBasico
{
    public class TurmaServiceNovoLayout
    {
        public bool VerificaDirectorTumaDaTurma(int idTurma, int idProfessor)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // The count of matching classes becomes the result: 0 means false, and a match
                // means true.
                return ligacao.ExecuteScalar<bool>("SELECT COUNT(*) FROM Turmas WHERE Pk_Turma = @idTurma AND Fk_DirectorTurma = @idProfessor", new { idTurma, idProfessor });
            }
        }

        public bool CheckTurmaFinanciadaPOPH(int idTurma)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                return ligacao.ExecuteScalar<bool>("SELECT FinanciadaPOPH FROM Turmas WHERE Pk_Turma = @idTurma", new { idTurma });
            }
        }

        public bool VerificaTurmaCEF(int idTurma)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                return ligacao.ExecuteScalar<bool>("SELECT CEF FROM Turmas WHERE Pk_Turma = @idTurma", new { idTurma });
            }
        }

        public DTOReuniaoEncarregadoEducacao DaDadosReuniaoEncarregadoEducacao(int idAta)
        {
            var reuniao = new DTOReuniaoEncarregadoEducacao();
            // Every column of the ReunioesEE row is mapped by name onto the DTO that EB199.Input
            // carries for printing.
            Ligacao.Carregar(reuniao, "SELECT * FROM ReunioesEE WHERE Pk_Reuniao = @idAta", new { idAta });
            return reuniao;
        }
    }
}
