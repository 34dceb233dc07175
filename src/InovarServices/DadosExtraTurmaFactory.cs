/*
 * Reads a class's extra data: the raw DadosExtra JSON of the class, filtered by application kind,
 * then deserialised into a requested type.
 */
using System.Text.Json;
using Dapper;
using InovarDal;
using InovarMais.Core.Shared;

namespace InovarServices
{
    public static class DadosExtraTurmaFactory
    {
        public static DadosExtraTurmaService GetService(AppItem app)
        {
            return new DadosExtraTurmaService(app);
        }
    }

    /// <summary>
    /// Dados extra da turma (JSON guardado na turma)
    /// </summary>
    public class DadosExtraTurmaService
    {
        private readonly AppItem app;

        public DadosExtraTurmaService(AppItem app)
        {
            this.app = app;
        }

        public string GetDadosExtraRaw(int idTurma)
        {
            using (var ligacao = Ligacao.Abrir())
            {
                // The AppItem is compared as its integer. No row, or a different application,
                // gives null.
                return ligacao.ExecuteScalar<string>("SELECT DadosExtra FROM Turmas WHERE Pk_Turma = @idTurma AND Aplicacao = @app", new { idTurma, app = (int)app });
            }
        }

        public T Get<T>(string json) where T : new()
        {
            // Null or blank JSON gives a fresh T with defaults; for example, ConfigTurmaAvaliacao
            // gets every date at DateTime.MinValue. Otherwise the default System.Text.Json options
            // apply, so names match case-sensitively.
            return string.IsNullOrWhiteSpace(json) ? new T() : JsonSerializer.Deserialize<T>(json);
        }

        public T Get<T>(int idTurma) where T : new()
        {
            return Get<T>(GetDadosExtraRaw(idTurma));
        }
    }
}
