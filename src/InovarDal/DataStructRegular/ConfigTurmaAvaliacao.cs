using System;

namespace InovarDal.DataStructRegular
{
    /// <summary>
    /// Datas dos períodos da turma, guardadas nos dados extra da turma
    /// </summary>
    public class ConfigTurmaAvaliacao
    {
        public DateTime Inicio1P { get; set; }
        public DateTime Inicio2P { get; set; }
        public DateTime Inicio3P { get; set; }
        public DateTime Fim1P { get; set; }
        public DateTime Fim2P { get; set; }
        public DateTime Fim3P { get; set; }
        public DateTime Intercalar1P { get; set; }
        public DateTime Intercalar2P { get; set; }
        public DateTime Intercalar3P { get; set; }
    }
}
