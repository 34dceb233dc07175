using System;
using System.Collections.Generic;
using InovarProfissionalDAL.DALDTOs;

namespace InovarProfissionalDAL.DAL
{
    public class ModuloService
    {
        public List<DTOCronogramaModulo> DaCronogramaModulos(int idTurma, int idModulo, int idOfertaTurno, List<int> idsProfessores, int idDisciplina, string dataInicio, bool sumariosPorHoraInicioFim)
        {
            throw new NotImplementedException();
        }

        public List<DTOCronogramaDisciplina> DaCronogramaDisciplinas(int idTurma, int idEscola, int anoLetivo, double minutosTempo, string dataInicio, bool sumariosPorHoraInicioFim)
        {
            throw new NotImplementedException();
        }
    }

    public class ProfessorService
    {
        public List<DTOProfessorOferta> DaListaProfessoresTurmaDisciplina(int idOfertaCurricular)
        {
            throw new NotImplementedException();
        }
    }

    public class UtilService
    {
        public Dictionary<int, double> ConstroiValorFormulaParaMinutosTempoLectivo(int idEscola, string formula)
        {
            throw new NotImplementedException();
        }

        public double DaValorFormulaParaMinutosTempoLectivo(int idTurma, Dictionary<int, double> minutosPorTurma, double minutosPorOmissao)
        {
            throw new NotImplementedException();
        }

        public static string ToProperCase(string texto)
        {
            throw new NotImplementedException();
        }
    }

    public class AnoLectivoService
    {
        public List<DateTime> DaDataMinimaMaximaPeriodos(List<int> periodos, int anoLetivo)
        {
            throw new NotImplementedException();
        }
    }
}
