namespace galnevex.Services.Extensions
{
    public static class PeriodoExtensions
    {
        /// <summary>
        /// 2 -> 2.º Período (abreviado: 2.º P)
        /// </summary>
        public static string PeriodoToString(this int periodo, bool abreviado)
        {
            return periodo + ".º " + (abreviado ? "P" : "Período");
        }

        /// <summary>
        /// 2 -> 2.º P
        /// </summary>
        public static string ToStringPeriodoReduzido(this int periodo)
        {
            return periodo.PeriodoToString(true);
        }
    }
}
