namespace galnevex.Services.Reports
{
    /// <summary>
    /// Devolve o Ficheiro Pdf, Doc ou xls resultado do report, Doc e xls com possibilidade de serem varios reports unidos numa zip
    /// </summary>
    public class FileModel
    {
        /// <summary>
        /// Holds a single file's bytes, which may be a zip when several reports are combined.
        /// </summary>
        public byte[] File { get; set; }
        public string FileName { get; set; }
    }
}
