/*
 * Reads school-wide settings from the configuration row whose Fk_Escola is 1, and formats school
 * years.
 */
using InovarDal.DALENSINOBASICO;

namespace InovarServices
{
    public static class Culture
    {
        public enum Country
        {
            Pt,
            Cv
        }

        /// <summary>
        /// País da escola, da linha de configuração
        /// </summary>
        public static Country GetCountry()
        {
            // Only the exact text "Cv" gives Cv; anything else, including a missing row, gives Pt.
            return new Configuracao(Configuracao.Columns.Fk_Escola, 1).Pais == "Cv" ? Country.Cv : Country.Pt;
        }

        /// <summary>
        /// 2024 -> 2024/2025
        /// </summary>
        public static string GetSchoolYear(int anoLetivo)
        {
            return anoLetivo + "/" + (anoLetivo + 1);
        }
    }

    public static class SubSistema
    {
        public static bool TemProfissional(bool recarregar)
        {
            // Each call queries the configuration row again; no row gives false.
            return new Configuracao(Configuracao.Columns.Fk_Escola, 1).TemProfissional;
        }
    }
}
