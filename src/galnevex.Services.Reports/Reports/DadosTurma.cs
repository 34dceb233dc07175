/*
 * Holds a class's term start, end and interim dates, filled by DadosTurmaService.GetDadosTurma.
 * Every date starts at 1 January 1900, and callers receive those values when that method returns
 * early for a zero app or class id.
 */
using System;

namespace galnevex.Services.Reports.Reports
{
    public class DadosTurma
    {
        public DateTime Inicio1P { get; set; } = new DateTime(1900, 1, 1);
        public DateTime Inicio2P { get; set; } = new DateTime(1900, 1, 1);
        public DateTime Inicio3P { get; set; } = new DateTime(1900, 1, 1);
        public DateTime Fim1P { get; set; } = new DateTime(1900, 1, 1);
        public DateTime Fim2P { get; set; } = new DateTime(1900, 1, 1);
        public DateTime Fim3P { get; set; } = new DateTime(1900, 1, 1);
        public DateTime Intercalar1P { get; set; } = new DateTime(1900, 1, 1);
        public DateTime Intercalar2P { get; set; } = new DateTime(1900, 1, 1);
        public DateTime Intercalar3P { get; set; } = new DateTime(1900, 1, 1);
    }
}
