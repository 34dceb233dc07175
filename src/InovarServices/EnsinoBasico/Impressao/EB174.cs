using System;
using InovarMais.Core.Shared;

namespace InovarServices.EnsinoBasico.Impressao
{
    /// <summary>
    /// Relação de faltas de docente
    /// </summary>
    public class EB174
    {
        public class Input
        {
            public DateTime Begin { get; set; }
            public DateTime Finish { get; set; }
            public DownloadContentType ContentType { get; set; }
            public string Id { get; set; }
        }

        public byte[] Listar(Input input, bool comRodape, int idEscola, bool comDataImpressao)
        {
            throw new NotImplementedException();
        }
    }
}
