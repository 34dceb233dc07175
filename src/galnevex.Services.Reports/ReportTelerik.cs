/*
 * Collects exported report pages as in-memory streams and publishes them as one downloadable file.
 * Callers add Telerik Report objects or ready byte arrays through AddPage, which exports through
 * Export and skips empty results, and then call Publish. PDF pages are merged into one document,
 * while Word or Excel output stays a single file for one page and becomes a zip of all pages for
 * more than one. The pages list is the shared state; ClearPages disposes its streams and starts a
 * new list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Reporting;
using InovarServices.GLOBAL_;
using InovarMais.Core.Shared;
using InovarMais.Core.Extensions;
using InovarMais.Reporting;
using InovarServices;

namespace galnevex.Services.Reports
{
    public class ReportTelerik
    {
        #region variaveis/constructor
        /// <summary>
        /// Each entry holds one exported document. Publish removes null entries before it reads the
        /// list.
        /// </summary>
        public List<Stream> pPages = new List<Stream>();
        bool pShowWarning = true;
        List<string> pWarnings = new List<string>();

        #endregion

        #region Funções

        public void ClearPages()
        {
            // The list is public and the Disposed handler below sets it to null, so this guard is
            // needed before the loop.
            if (pPages == null) return;
            foreach (var s in pPages)
            {
                s.Dispose();
            }
            pPages = new List<Stream>();
        }
        public void AddPage(byte[] page)
        {
            // Null or zero-length data adds no page, and that includes Export's null for
            // unsupported formats.
            if (page == null || page.Length == 0) return;
            pPages.Add(new MemoryStream(page));
        }
        public void AddPage(Report rpt, DownloadContentType format, bool comRodape = false)
        {
            AddPage(this.Export(rpt, format, comRodape));
        }
        public void AddWarning(string text)
        {
            pWarnings.Add(text);
        }
        public byte[] PublishWithFileName(ref DownloadContentType format, ref string extension, string fileName, bool folhaEmBrancoParaSeparar = false)
        {
            return Publish(ref format, ref extension, "", fileName, folhaEmBrancoParaSeparar);
        }
        /// <summary>
        /// Returns null, with format and extension left unchanged, when no pages remain or the
        /// format is not Pdf, Word or Excel. Both are ref parameters so the caller learns the
        /// actual output type: for example, two Word pages come back zipped, with format set to Zip
        /// and extension set to ".zip".
        /// </summary>
        public byte[] Publish(ref DownloadContentType format, ref string extension, string emptyWarning, string fileName, bool folhaEmBrancoParaSeparar = false)
        {
            byte[] ret = null;
            pPages.RemoveAll(x => x == null);
            if (!pPages.Any()) return ret;

            if (format == DownloadContentType.Pdf)
            {
                ret = UtilService.JuntarVariosPDFsNumSo(pPages, folhaEmBrancoParaSeparar);
                extension = ".pdf";
            }
            else if (format == DownloadContentType.Word)
            {
                // A single page is returned as it is. Several pages cannot form one Word file
                // here, so they are zipped instead.
                if (pPages.Count == 1)
                {
                    ret = this.pPages.First().ToByteArray();
                    format = DownloadContentType.Word;
                    extension = ".doc";
                }
                else
                {
                    ret = Zip.CompressStreamsToByteArray(pPages, ".doc");
                    format = DownloadContentType.Zip;
                    extension = ".zip";
                }
            }
            else if (format == DownloadContentType.Excel)
            {
                if (pPages.Count == 1)
                {
                    ret = this.pPages.First().ToByteArray();
                    format = DownloadContentType.Excel;
                    extension = ".xls";
                }
                else
                {
                    ret = Zip.CompressStreamsToByteArray(pPages, ".xls");
                    format = DownloadContentType.Zip;
                    extension = ".zip";
                }
            }
            return ret;
        }
        /// <summary>
        /// comRodape affects only Excel output; PDF and Word exports ignore it.
        /// </summary>
        public byte[] Export(Report rpt, DownloadContentType format, bool comRodape = false)
        {
            if (format == DownloadContentType.Pdf)
            {
                return rpt.ToPDF();
            }

            if (format == DownloadContentType.Word)
            {
                return rpt.ToWord2007();
            }

            if (format == DownloadContentType.Excel)
            {
                return rpt.ToExcel97(comRodape);
            }
            return null;
        }

        public void HideWarningMessage()
        {
            this.pShowWarning = false;
        }

        public void ShowWarningMessage()
        {
            this.pShowWarning = true;
        }
        #endregion

        private void ButtonTelerik_Disposed(object sender, EventArgs e)
        {
            pPages = null;
        }


     
    }
}
