/*
 * Download formats, each carrying its MIME type as a Description that GetDescription reads.
 * AppItem numbers the two application kinds.
 */
using System.ComponentModel;

namespace InovarMais.Core.Shared
{
    public enum DownloadContentType
    {
        [Description("application/pdf")]
        PDF,
        [Description("application/msword")]
        DOC,
        [Description("application/vnd.ms-excel")]
        EXCEL,
        [Description("application/zip")]
        ZIP,
        [Description("application/rtf")]
        RTF,
        /// <summary>
        /// These aliases share the values above, so Word equals DOC. Their descriptions match, so
        /// GetDescription gives the same MIME type whichever name ToString picks.
        /// </summary>
        [Description("application/pdf")]
        Pdf = PDF,
        [Description("application/msword")]
        Word = DOC,
        [Description("application/vnd.ms-excel")]
        Excel = EXCEL,
        [Description("application/zip")]
        Zip = ZIP
    }

    public enum AppItem
    {
        EnsinoBasico = 1,
        PROFISSIONAL = 2
    }
}
