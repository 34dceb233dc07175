/*
 * Builds schedule data for a professional class. DaCronogramaDisciplinas finds the class's subject
 * offerings for one school and year, takes each offering's active teachers and calls
 * DaCronogramaModulos. That method sums, per module, the lesson times those teachers logged since
 * a start date, optionally scales them to hours, and derives remaining and overdue times. Module
 * dates leave as dd/MM/yyyy strings and are parsed back in the same format to build the subject
 * totals. UtilService supplies minutes per lesson from class formulas, and AnoLectivoService the
 * span of chosen terms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Dapper;
using InovarDal;
using InovarMais.Core.Extensions.Collections;
using InovarProfissionalDAL.DALDTOs;

namespace InovarProfissionalDAL.DAL
{
    public class ModuloService
    {
        /// <summary>
        /// Dates are written and re-read in this format with the invariant culture; Data depends on
        /// it.
        /// </summary>
        private const string FormatoData = "dd/MM/yyyy";

        /// <summary>
        /// Os módulos da disciplina da turma, por ordem, com os tempos dados pelos professores no turno (0: todos) desde dataInicio.
        /// Em horas quando sumariosPorHoraInicioFim (minutosTempo 0: os minutos de um tempo da turma).
        /// </summary>
        public List<DTOCronogramaModulo> DaCronogramaModulos(int idTurma, double minutosTempo, int idOfertaTurno, List<int> idsProfessores, int idDisciplina, string dataInicio, bool sumariosPorHoraInicioFim)
        {
            // Zero triggers a lookup in school 1's class formulas with an empty default, so a
            // class with no formula is absent from the map and gets 50.
            if (minutosTempo == 0)
            {
                var util = new UtilService();
                minutosTempo = util.DaValorFormulaParaMinutosTempoLectivo(idTurma, util.ConstroiValorFormulaParaMinutosTempoLectivo(1, ""), 50d);
            }
            // Example: 45-minute lessons in hour mode give a factor of 0.75, so 30 lessons read as
            // 22.5. Otherwise the factor is 1.
            var fator = sumariosPorHoraInicioFim ? minutosTempo / 60 : 1;
            List<DTOCronogramaModulo> modulos;
            using (var ligacao = Ligacao.Abrir())
            {
                // The filters sit in the LEFT JOIN's ON clause so that modules without matching
                // summaries still appear, with a sum of 0 and a null MIN date. idOfertaTurno 0
                // matches every shift. dataInicio is parsed with the current culture, then
                // rewritten as yyyy-MM-dd for the comparison.
                modulos = ligacao.Query<DTOCronogramaModulo>(@"SELECT m.Numero_Ordem, m.Nome_Modulo, m.Tempos_Curriculares, m.Data_Conclusao,
                        COALESCE(SUM(s.Tempos), 0.0) AS Tempos_Leccionados, MIN(s.Data) AS Data_Inicio
                    FROM OfertasCurriculares o JOIN Modulos m ON m.Fk_OfertaCurricular = o.Pk_OfertaCurricular
                    LEFT JOIN SumariosProfissional s ON s.Fk_Modulo = m.Pk_Modulo AND s.Fk_Professor IN @idsProfessores
                        AND (@idOfertaTurno = 0 OR s.Fk_OfertaTurno = @idOfertaTurno) AND s.Data >= @desde
                    WHERE o.Fk_Turma = @idTurma AND o.Fk_Disciplina = @idDisciplina
                    GROUP BY m.Pk_Modulo ORDER BY m.Numero_Ordem",
                    new { idTurma, idDisciplina, idOfertaTurno, idsProfessores, desde = DateTime.Parse(dataInicio).ToString("yyyy-MM-dd") }).ToList();
            }
            foreach (var m in modulos)
            {
                // A null or unparsable Data_Conclusao throws here.
                var fim = DateTime.Parse(m.Data_Conclusao);
                m.Tempos_Curriculares = Math.Round(m.Tempos_Curriculares * fator, 2);
                m.Tempos_Leccionados = Math.Round(m.Tempos_Leccionados * fator, 2);
                // Clamped at 0: 20 curricular and 22 taught give 0, not -2.
                m.Tempos_Faltam = Math.Max(0, m.Tempos_Curriculares - m.Tempos_Leccionados);
                // O fim previsto já passou e ainda há tempos por dar: são aulas a criar
                m._TemMaisTemposAposDataFim = fim < DateTime.Today && m.Tempos_Faltam > 0;
                // Example: a conclusion yesterday with 6 times left gives true and 6. A future
                // conclusion gives false and 0.
                m._QuantosTemposFaltamAposDataFim = m._TemMaisTemposAposDataFim ? m.Tempos_Faltam : 0;
                m.Data_Inicio = m.Data_Inicio == null ? "" : DateTime.Parse(m.Data_Inicio).ToString(FormatoData, CultureInfo.InvariantCulture);
                m.Data_Conclusao = fim.ToString(FormatoData, CultureInfo.InvariantCulture);
            }
            return modulos;
        }

        /// <summary>
        /// As disciplinas da turma no ano letivo, cada uma com os seus professores ativos, os totais dos módulos e os módulos
        /// </summary>
        public List<DTOCronogramaDisciplina> DaCronogramaDisciplinas(int idTurma, int idEscola, int anoLetivo, double minutosTempo, string dataInicio, bool sumariosPorHoraInicioFim)
        {
            List<(long Oferta, long Disciplina, string Nome)> ofertas;
            using (var ligacao = Ligacao.Abrir())
            {
                ofertas = ligacao.Query<(long, long, string)>(@"SELECT o.Pk_OfertaCurricular, o.Fk_Disciplina, d.Nome FROM OfertasCurriculares o
                    JOIN Disciplinas d ON d.Pk_Disciplina = o.Fk_Disciplina JOIN Turmas t ON t.Pk_Turma = o.Fk_Turma
                    JOIN TurmasProfissional tp ON tp.Fk_Turma = o.Fk_Turma
                    WHERE o.Fk_Turma = @idTurma AND tp.Fk_Escola = @idEscola AND t.AnoLetivo = @anoLetivo ORDER BY d.Nome",
                    new { idTurma, idEscola, anoLetivo }).ToList();
            }
            var lista = new List<DTOCronogramaDisciplina>();
            foreach (var oferta in ofertas)
            {
                // Inactive teachers are left out, so their summaries don't count.
                var professores = new ProfessorService().DaListaProfessoresTurmaDisciplina((int)oferta.Oferta).Where(p => p.Activo).Select(p => p.FK_Professor).ToList();
                // Shift 0 counts every shift. A zero minutosTempo repeats the formula lookup for
                // each subject.
                var modulos = DaCronogramaModulos(idTurma, minutosTempo, 0, professores, (int)oferta.Disciplina, dataInicio, sumariosPorHoraInicioFim);
                // Reparsed so they compare as dates; compared as dd/MM/yyyy strings, the order
                // would follow the day first.
                var inicios = modulos.Where(m => m.Data_Inicio != "").Select(m => Data(m.Data_Inicio)).ToList();
                // The totals add the already rounded module values. Data_Inicio is the earliest
                // module start and Data_Fim the latest conclusion, each empty when there are none.
                lista.Add(new DTOCronogramaDisciplina
                          {
                                  Nome_Disciplina = oferta.Nome,
                                  Professores_Turma = string.Join("; ", InovarServices.EnsinoBasico.UtilService.HashNomesProfessores(professores).Values),
                                  Tempos_Curriculares = modulos.Sum(m => m.Tempos_Curriculares),
                                  Tempos_Dados = modulos.Sum(m => m.Tempos_Leccionados),
                                  Tempos_Faltam = modulos.Sum(m => m.Tempos_Faltam),
                                  Data_Inicio = inicios.Any() ? inicios.Min().ToString(FormatoData, CultureInfo.InvariantCulture) : "",
                                  Data_Fim = modulos.Any() ? modulos.Max(m => Data(m.Data_Conclusao)).ToString(FormatoData, CultureInfo.InvariantCulture) : "",
                                  Lista_Modulos = modulos
                          });
            }
            return lista;
        }

        /// <summary>
        /// Any string not exactly in FormatoData throws FormatException.
        /// </summary>
        private static DateTime Data(string texto)
        {
            return DateTime.ParseExact(texto, FormatoData, CultureInfo.InvariantCulture);
        }
    }

    public class ProfessorService
    {
        public List<DTOProfessorOferta> DaListaProfessoresTurmaDisciplina(int idOfertaCurricular)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                return ligacao.Query<DTOProfessorOferta>("SELECT FK_Professor, Activo FROM OfertasCurricularesProfessores WHERE Fk_OfertaCurricular = @idOfertaCurricular",
                    new { idOfertaCurricular }).ToList();
            }
        }
    }

    public class UtilService
    {
        /// <summary>
        /// Os minutos de um tempo letivo de cada turma da escola: o valor da fórmula da turma (ex. 2*45), ou de formulaPorOmissao
        /// quando a turma não tem fórmula; as turmas sem nenhuma ficam de fora
        /// </summary>
        public Dictionary<int, double> ConstroiValorFormulaParaMinutosTempoLectivo(int idEscola, string formulaPorOmissao)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // NULLIF and COALESCE replace empty formulas with the default, and rows that are
                // still blank are dropped. DataTable.Compute evaluates the text, so "2*45" gives
                // 90. A malformed formula, or two rows for one class, throws and fails the whole
                // map.
                return ligacao.Query<(long Turma, string Formula)>("SELECT Fk_Turma, COALESCE(NULLIF(FormulaMinutosTempo, ''), @formulaPorOmissao) FROM TurmasProfissional WHERE Fk_Escola = @idEscola",
                        new { idEscola, formulaPorOmissao })
                    .Where(t => !string.IsNullOrWhiteSpace(t.Formula))
                    .ToDictionary(t => (int)t.Turma, t => Convert.ToDouble(new DataTable().Compute(t.Formula, null), CultureInfo.InvariantCulture));
            }
        }

        public double DaValorFormulaParaMinutosTempoLectivo(int idTurma, Dictionary<int, double> minutosPorTurma, double minutosPorOmissao)
        {
            // A class missing from the map, or a null map, gets minutosPorOmissao.
            return minutosPorTurma.Try(idTurma, minutosPorOmissao);
        }

        public static string ToProperCase(string texto)
        {
            // Lower-casing first matters because ToTitleCase keeps all-capital words as they are.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase((texto ?? "").ToLower());
        }
    }

    public class AnoLectivoService
    {
        /// <summary>
        /// O início do primeiro e o fim do último dos períodos do ano letivo; vazia quando não há datas
        /// </summary>
        public List<DateTime> DaDataMinimaMaximaPeriodos(List<int> periodos, int anoLetivo)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // MIN and MAX return one row even with no matches, holding nulls, which the check
                // below turns into an empty list.
                var datas = ligacao.QuerySingle<(string Inicio, string Fim)>("SELECT MIN(Inicio), MAX(Fim) FROM PeriodosAnoLectivo WHERE AnoLetivo = @anoLetivo AND Periodo IN @periodos",
                    new { anoLetivo, periodos });
                return datas.Inicio == null ? new List<DateTime>() : new List<DateTime> { DateTime.Parse(datas.Inicio), DateTime.Parse(datas.Fim) };
            }
        }
    }
}
