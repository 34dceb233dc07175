using System;
using System.Collections.Generic;
using InovarMais.Core.Shared;

namespace InovarServices.EnsinoBasico.Impressao
{
    /// <summary>
    /// Agenda de atividades
    /// </summary>
    public class EB188
    {
        public byte[] GenerateReportEscola(int anoLetivo, int app, int mesNumero, string mesDesignacao, int anoCivilDoMes, DateTime dataInicio,
            DateTime dataTermo, bool comHorario, bool horaInicioHoraTermo, DownloadContentType formato)
        {
            throw new NotImplementedException();
        }

        public byte[] GenerateReport(List<int> idsTurmas, int app, int mesNumero, string mesDesignacao, int anoCivilDoMes, DateTime dataInicio,
            DateTime dataTermo, bool comHorario, bool horaInicioHoraTermo, DownloadContentType formato)
        {
            throw new NotImplementedException();
        }
    }
}
