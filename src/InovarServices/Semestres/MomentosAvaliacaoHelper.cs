using System;
using System.Collections.Generic;
using System.Linq;
using InovarDal;
using InovarDal.IdentOrmModel.Enums;
using InovarMais.Core.Extensions;
using InovarMais.Core.Shared;

namespace InovarServices.Semestres
{
    public class OrganizacaoPeriodo
    {
        public string Designacao { get; set; }
        public string DesignacaoCurta { get; set; }
        public DateTime DataInicio { get; set; }
        public DateTime DataFim { get; set; }
    }

    /// <summary>
    /// Os semestres da turma, guardados nos dados extra da turma
    /// </summary>
    public class ConfigTurmaAvaliacaoSemestres
    {
        public List<OrganizacaoPeriodo> Semestres { get; set; } = new List<OrganizacaoPeriodo>();
    }

    public static class MomentosAvaliacaoHelper
    {
        /// <summary>
        /// Os semestres da turma, ou null quando a turma não usa semestres
        /// </summary>
        public static ConfigTurmaAvaliacaoSemestres GetConfigSeUsaSemestres(int idTurma, AppItem app)
        {
            var config = DadosExtraTurmaFactory.GetService(app).Get<ConfigTurmaAvaliacaoSemestres>(idTurma);
            return config.Semestres != null && config.Semestres.Any() ? config : null;
        }

        public static OrganizacaoPeriodo GetPeriodoFromData(ConfigTurmaAvaliacaoSemestres config, DateTime data)
        {
            return config.Semestres.FirstOrDefault(x => data.IsBetween(x.DataInicio, x.DataFim));
        }
    }

    public static class AtasMomentoService
    {
        /// <summary>
        /// O momento de avaliação registado na ata, ou null
        /// </summary>
        public static OrganizacaoPeriodo GetMomento(AppItem app, int idAta, TipoAta tipo)
        {
            var momento = new OrganizacaoPeriodo();
            return Ligacao.Carregar(momento, "SELECT Designacao, DesignacaoCurta FROM AtasMomentos WHERE Aplicacao = @app AND Fk_Ata = @idAta AND TipoAta = @tipo",
                new { app = (int)app, idAta, tipo = (int)tipo }) ? momento : null;
        }
    }
}
