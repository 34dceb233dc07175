/*
 * Extension helpers that prepare values for Crystal Reports. ToCrystal turns any text into a
 * quoted Crystal formula string literal, and ToCrystalFormat maps the application's download types
 * to Crystal export formats. The SetFormula overloads write a value into a named formula field of
 * a loaded report. Booleans, integers and decimals are written as bare literals, while every other
 * type goes through ToString and ToCrystal so it arrives as a quoted string.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using InovarMais.Core.Extensions;
using System;
using InovarMais.Core.Shared;
using System.Linq.Expressions;

namespace galnevex.Services.Reports.Extensions {
    public static class CrystalReports {
        /// <summary>
        /// Transforma o texto em uma string aceita pelo formula do report do crystal reports.
        /// Ele trata principalmente a apostrofe, mas tambem trata chr(10).
        /// </summary>
        /// <param name="text">The text.</param>
        public static String ToCrystal(this String text) {
            // Null and empty input both give the empty Crystal literal '' so callers never get an
            // unquoted value.
            if (String.IsNullOrEmpty(text))
                return "''";

            // Apostrophes must be replaced first, because the later replacements insert
            // apostrophes of their own that would otherwise be escaped again. Example: it's
            // becomes it' + chr(39) + s, and the return wraps it as 'it' + chr(39) + 's'.
            var str = text.Replace("'", "' + chr(39) + '")
                          .Replace("\"", "' + chr(34) + '")
                          .Replace("\r", "' + chr(13) + '")
                          .Replace("\n", "' + chr(10) + '");
            return $"'{str}'";
        }

        /// <summary>
        /// Transforma um DownloadContentType para um ExportFormatType, que é utilizado no Crystal Reports
        /// </summary>
        /// <param name="format">The format.</param>
        public static CrystalDecisions.Shared.ExportFormatType ToCrystalFormat(this DownloadContentType format) {
            switch (format) {
                case DownloadContentType.PDF:
                    return ExportFormatType.PortableDocFormat;
                case DownloadContentType.EXCEL:
                    return ExportFormatType.Excel;
                case DownloadContentType.RTF:
                    return ExportFormatType.EditableRTF;
                case DownloadContentType.Word:
                    return ExportFormatType.WordForWindows;
            }

            // Any value not matched above reaches this throw, and the message uses the enum's
            // description rather than its name.
            throw new Exception($"Invalid format for Crystal Reports: {format.GetDescription()}");
        }

        public static void SetFormula(this ReportClass rpt, string formulaField, bool value) {
            // Written as the bare Crystal boolean literal true or false, without quotes.
            rpt.DataDefinition.FormulaFields[formulaField].Text = value ? "true" : "false";
        }

        public static void SetFormula(this ReportDocument rpt, string formulaField, bool value) {
            rpt.DataDefinition.FormulaFields[formulaField].Text = value ? "true" : "false";
        }

        public static void SetFormula(this ReportClass rpt, string formulaField, int value) {
            rpt.DataDefinition.FormulaFields[formulaField].Text = value.ToString();
        }

        public static void SetFormula(this ReportDocument rpt, string formulaField, int value) {
            rpt.DataDefinition.FormulaFields[formulaField].Text = value.ToString();
        }

        public static void SetFormula(this ReportClass rpt, string formulaField, decimal value) {
            // ToString follows the current culture, so under a comma-decimal culture 12,5 comes
            // out with a comma, and replacing it gives 12.5, the form Crystal formulas expect.
            var reportValue = value.ToString().Replace(',', '.');
            rpt.DataDefinition.FormulaFields[formulaField].Text = reportValue;
        }

        public static void SetFormula(this ReportDocument rpt, string formulaField, decimal value) {
            var reportValue = value.ToString().Replace(',', '.');
            rpt.DataDefinition.FormulaFields[formulaField].Text = reportValue;
        }

        /// <summary>
        /// Takes any type without a more specific overload, strings included. A null value becomes
        /// the empty literal '', and anything else is quoted through ToCrystal.
        /// </summary>
        public static void SetFormula<T>(this ReportClass rpt, string formulaField, T value) {
            var reportValue = value == null ? "" : value.ToString();
            rpt.DataDefinition.FormulaFields[formulaField].Text = reportValue.ToCrystal();
        }

        public static void SetFormula<T>(this ReportDocument rpt, string formulaField, T value) {
            // Unlike the other overloads, this one does nothing when the report is null.
            if (rpt == null)
                return;
            var reportValue = value == null ? "" : value.ToString();
            rpt.DataDefinition.FormulaFields[formulaField].Text = reportValue.ToCrystal();
        }
    }
}
