using CrystalDecisions.CrystalReports.Engine;

namespace GalmelioAlunos.Relatorios.Crystal.EnsinoBasico
{
    /// <summary>
    /// Layout da ata de conselho de turma (Crystal Reports)
    /// </summary>
    public class EB111_Acta : ReportClass
    {
    }

    /// <summary>
    /// Layout da ata de conselho de turma, modelo b (Crystal Reports)
    /// </summary>
    public class EB111b_Acta : ReportClass
    {
    }
}
