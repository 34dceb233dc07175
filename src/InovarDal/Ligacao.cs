using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Dapper;
using Microsoft.Data.Sqlite;

namespace InovarDal
{
    /// <summary>
    /// Ligação à base de dados da escola (INOVAR_DB, por omissão Data Source=inovar.db)
    /// </summary>
    public static class Ligacao
    {
        public static SqliteConnection Abrir()
        {
            return new SqliteConnection(Environment.GetEnvironmentVariable("INOVAR_DB") ?? "Data Source=inovar.db");
        }

        /// <summary>
        /// Preenche a entidade com a primeira linha da consulta; Fk_XHasValue fica true quando Fk_X não é nulo.
        /// Devolve false quando a consulta não tem linhas.
        /// </summary>
        public static bool Carregar(object entidade, string sql, object param)
        {
            using (var ligacao = Abrir())
            {
                var linha = (IDictionary<string, object>)ligacao.QueryFirstOrDefault(sql, param);
                if (linha == null)
                {
                    return false;
                }
                foreach (var campo in linha)
                {
                    var prop = entidade.GetType().GetProperty(campo.Key);
                    if (prop == null || campo.Value == null)
                    {
                        continue;
                    }
                    var tipo = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    var valor = tipo.IsInstanceOfType(campo.Value) ? campo.Value
                        : tipo.IsEnum ? Enum.ToObject(tipo, campo.Value)
                        : Convert.ChangeType(campo.Value, tipo, CultureInfo.InvariantCulture);
                    prop.SetValue(entidade, valor);
                    entidade.GetType().GetProperty(campo.Key + "HasValue")?.SetValue(entidade, true);
                }
                return true;
            }
        }

        /// <summary>
        /// As linhas da consulta numa DataTable
        /// </summary>
        public static DataTable Tabela(string sql, object param)
        {
            using (var ligacao = Abrir())
            {
                var tabela = new DataTable();
                tabela.Load(ligacao.ExecuteReader(sql, param));
                return tabela;
            }
        }

        /// <summary>
        /// Dicionário da primeira coluna (id) para a segunda (nome)
        /// </summary>
        public static Dictionary<int, string> Dicionario(string sql, object param)
        {
            using (var ligacao = Abrir())
            {
                return ligacao.Query(sql, param).Cast<IDictionary<string, object>>()
                    .ToDictionary(l => Convert.ToInt32(l.Values.First()), l => (string)l.Values.Last());
            }
        }
    }
}
