using System;
using System.Collections.Generic;
using InovarMais.Core.Shared;

namespace InovarServices.EnsinoBasico.Impressao
{
    /// <summary>
    /// Cronograma (apenas disciplinas)
    /// </summary>
    public class EB178
    {
        public class Input
        {
            public DownloadContentType ContentType { get; set; }
            public string Id { get; set; }
            public List<int> TurmasId { get; set; }
            public bool CalculaContagemPelasHoras { get; set; }
        }

        public byte[] Listar(Input input)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Cronograma de uma disciplina
    /// </summary>
    public class EB178b
    {
        public class Input
        {
            public DownloadContentType ContentType { get; set; }
            public string Id { get; set; }
            public int TurmaId { get; set; }
            public int DisciplinaId { get; set; }
            public int GrupoOpcaoDisciplinarId { get; set; }
            public bool Config_TodasAsDisciplinasDaTurma { get; set; }
            public bool CalculaContagemPelasHoras { get; set; }
        }

        public byte[] Listar(Input input)
        {
            throw new NotImplementedException();
        }
    }
}
