/*
 * Names the input fields a report printer can declare as required through Campos.
 */
namespace galnevex.Services.Reports {
    public enum ReportCamposObrigatoriosEnum {
        Turma,
        Disciplina,
        Professor,
        Convocatoria
    }
}
