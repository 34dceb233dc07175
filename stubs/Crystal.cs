// Stand-in for the Crystal Reports renderer (not available here): a report is its name,
// its formula fields, its tables' rows and its subreports, rendered as a plain listing.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CrystalDecisions.Shared;
using Stubs;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat,
        Excel,
        EditableRTF,
        WordForWindows
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        private string name;

        public string Name
        {
            get { return name ?? GetType().Name; }
            set { name = value; }
        }

        public SubreportCollection Subreports { get; } = new SubreportCollection();
        public Database Database { get; } = new Database();
        public DataDefinition DataDefinition { get; } = new DataDefinition();

        /// <summary>
        /// In this stub, exporting writes a plain text listing of the report name, formula fields,
        /// table rows and subreports through Escritor, unlike Crystal Reports, which renders the
        /// designed layout into the chosen format.
        /// </summary>
        public Stream ExportToStream(ExportFormatType format)
        {
            var formato = format == ExportFormatType.PortableDocFormat ? "PDF"
                : format == ExportFormatType.Excel ? "XLS"
                : format == ExportFormatType.EditableRTF ? "RTF" : "DOC";
            var linhas = new List<string>();
            Listar(linhas, formato == "XLS" ? "\t" : " | ");
            return new MemoryStream(Escritor.Escrever(linhas, formato));
        }

        private void Listar(List<string> linhas, string separador)
        {
            linhas.Add(Name);
            foreach (var campo in DataDefinition.FormulaFields.Todos)
            {
                linhas.Add(campo.Key + ": " + Avaliar(campo.Value.Text));
            }
            foreach (var tabela in Database.Tables.Todas.Where(t => t.Dados != null))
            {
                foreach (DataRow linha in tabela.Dados.Rows)
                {
                    linhas.Add(Escritor.Linha(linha, separador));
                }
            }
            foreach (var sub in Subreports.Todos)
            {
                linhas.Add("");
                sub.Listar(linhas, separador);
            }
        }

        // 'texto' + chr(39) + 'mais' -> texto'mais; anything else is shown as written.
        private static string Avaliar(string formula)
        {
            // Only string literals joined with + and chr(n) are evaluated here; Crystal Reports
            // evaluates any formula with its formula engine.
            if (formula == null || !Regex.IsMatch(formula, @"^\s*'[^']*'(\s*\+\s*('[^']*'|chr\(\d+\)))*\s*$"))
            {
                return formula;
            }
            return string.Concat(Regex.Matches(formula, @"'([^']*)'|chr\((\d+)\)").Select(m =>
                m.Groups[2].Success ? ((char)int.Parse(m.Groups[2].Value)).ToString() : m.Groups[1].Value));
        }

        /// <summary>
        /// Close and Dispose do nothing here, whereas Crystal Reports releases the report's loaded
        /// resources.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class ReportClass : ReportDocument
    {
    }

    public class SubreportCollection
    {
        internal List<ReportDocument> Todos { get; } = new List<ReportDocument>();

        public ReportDocument this[string name]
        {
            get
            {
                var sub = Todos.FirstOrDefault(r => r.Name == name);
                if (sub == null)
                {
                    sub = new ReportDocument { Name = name };
                    Todos.Add(sub);
                }
                return sub;
            }
        }
    }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    public class Tables
    {
        internal SortedDictionary<int, Table> PorIndice { get; } = new SortedDictionary<int, Table>();
        internal IEnumerable<Table> Todas => PorIndice.Values;

        public Table this[int i]
        {
            get
            {
                if (!PorIndice.TryGetValue(i, out var tabela))
                {
                    PorIndice[i] = tabela = new Table();
                }
                return tabela;
            }
        }
    }

    public class Table
    {
        internal DataTable Dados { get; private set; }

        public void SetDataSource(DataTable dataTable)
        {
            Dados = dataTable;
        }
    }

    public class DataDefinition
    {
        public FormulaFieldDefinitions FormulaFields { get; } = new FormulaFieldDefinitions();
    }

    public class FormulaFieldDefinitions
    {
        internal List<KeyValuePair<string, FormulaFieldDefinition>> Todos { get; } = new List<KeyValuePair<string, FormulaFieldDefinition>>();

        public FormulaFieldDefinition this[string name]
        {
            get
            {
                var campo = Todos.FirstOrDefault(c => c.Key == name).Value;
                if (campo == null)
                {
                    campo = new FormulaFieldDefinition();
                    Todos.Add(new KeyValuePair<string, FormulaFieldDefinition>(name, campo));
                }
                return campo;
            }
        }
    }

    public class FormulaFieldDefinition
    {
        public string Text { get; set; }
    }
}
