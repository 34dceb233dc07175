/*
 * Options a report printer can offer, returned by IReportPrinter.Opcoes for a given user and menu;
 * what each value does is up to the printer that reads it.
 */
namespace galnevex.Services.Reports {
    public enum ReportOptionEnum {
        PDF_DOC,
        PDF_Excel,
        PDF_DOC_Excel, 
        Rodape,
        NomeReduzidoDocente,
        ComAnexos,
        Data_Hora,
        LogosUsamConfigGeral,
        AtasDisciplinasTurmas,
        AtaFolhaSeparada,
        DataInicio_DataTermo,
		Tempos_Horas,
        Mes,
        Mes_OpcaoEntreDatas,
        Vista,
        ComHorario,
        TodasDisciplinas,
        MostraAulasCriar
    }
}
