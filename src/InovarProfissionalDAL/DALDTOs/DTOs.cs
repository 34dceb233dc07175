/*
 * Row shapes that Dapper fills by column name for the professional-course services, plus the
 * per-subject schedule totals built in code.
 */
using System.Collections.Generic;

namespace InovarProfissionalDAL.DALDTOs
{
    public class DTODirectorTurma
    {
        public string Nome { get; set; }
    }

    public class DTOProfessorOferta
    {
        public int FK_Professor { get; set; }
        public bool Activo { get; set; }
    }

    public class DTOCronogramaModulo
    {
        public int Numero_Ordem { get; set; }
        public string Nome_Modulo { get; set; }
        /// <summary>
        /// Tempos_Curriculares and Tempos_Leccionados arrive as lesson counts and are overwritten
        /// in place with rounded, possibly hour-scaled values.
        /// </summary>
        public double Tempos_Curriculares { get; set; }
        public double Tempos_Leccionados { get; set; }
        public double Tempos_Faltam { get; set; }
        /// <summary>
        /// Both date strings are rewritten as dd/MM/yyyy. Data_Inicio is "" when no summary
        /// matched.
        /// </summary>
        public string Data_Inicio { get; set; }
        public string Data_Conclusao { get; set; }
        /// <summary>
        /// The underscored fields are derived in code, not read from SQL.
        /// </summary>
        public bool _TemMaisTemposAposDataFim { get; set; }
        public double _QuantosTemposFaltamAposDataFim { get; set; }
    }

    public class DTOCronogramaDisciplina
    {
        public string Nome_Disciplina { get; set; }
        public string Professores_Turma { get; set; }
        public double Tempos_Curriculares { get; set; }
        public double Tempos_Dados { get; set; }
        public double Tempos_Faltam { get; set; }
        public string Data_Inicio { get; set; }
        public string Data_Fim { get; set; }
        public List<DTOCronogramaModulo> Lista_Modulos { get; set; }
    }
}
