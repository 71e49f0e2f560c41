// Stand-in for the Jet OLE DB text driver (Provider=Microsoft.Jet.OLEDB.4.0, Extended Properties
// "text;HDR=...;FMT=Delimited"), which Mono lacks ("OleDb is not implemented") and no registry
// serves for Linux. Compiled into the library, it takes the place of System.Data's OleDbDataAdapter
// for DelimitedTextFileParametersReader: it reads the comma-separated file that the query names
// from the folder that the connection string names.
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    /// <summary>Fills a table from <c>SELECT * FROM [file]</c> over a folder of delimited text files.</summary>
    internal sealed class OleDbDataAdapter : IDisposable
    {
        private static readonly Regex SelectAll = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+\[(?<file>[^\]]+)\]\s*$", RegexOptions.IgnoreCase);

        private readonly string file;
        private readonly bool header;

        /// <summary>Initializes the adapter with its query and connection string.</summary>
        public OleDbDataAdapter(string selectCommandText, string connectionString)
        {
            Match query = SelectAll.Match(selectCommandText ?? string.Empty);
            if (!query.Success)
            {
                throw new NotSupportedException("The text driver reads only SELECT * FROM [file]: " + selectCommandText);
            }

            var connection = new DbConnectionStringBuilder { ConnectionString = connectionString };
            // The extended properties hold "text;HDR=Yes|No;FMT=Delimited"; without HDR the first line is a header.
            header = !Regex.IsMatch((string)connection["Extended Properties"], @"(^|;)\s*HDR\s*=\s*No\s*(;|$)", RegexOptions.IgnoreCase);
            string folder = ((string)connection["Data Source"]).TrimEnd('\\', '/');
            file = Path.Combine(folder, query.Groups["file"].Value);
        }

        /// <summary>Adds a string column per field and a row per line of the file.</summary>
        /// <returns>The number of rows added.</returns>
        public int Fill(DataTable dataTable)
        {
            if (dataTable == null)
            {
                throw new ArgumentNullException("dataTable");
            }

            List<List<string>> lines = Parse(File.ReadAllText(file));
            int first = header ? 1 : 0;
            var names = new List<string>();
            for (int line = 0; line < lines.Count; line++)
            {
                for (int field = names.Count; field < lines[line].Count; field++)
                {
                    string name = header && line == 0 && lines[0][field].Length > 0 ? lines[0][field] : "F" + (field + 1);
                    names.Add(name);
                    if (!dataTable.Columns.Contains(name))
                    {
                        dataTable.Columns.Add(name, typeof(string));
                    }
                }
            }

            for (int line = first; line < lines.Count; line++)
            {
                DataRow row = dataTable.NewRow();
                for (int field = 0; field < lines[line].Count; field++)
                {
                    row[names[field]] = lines[line][field].Length == 0 ? (object)DBNull.Value : lines[line][field];
                }

                dataTable.Rows.Add(row);
            }

            return Math.Max(0, lines.Count - first);
        }

        /// <summary>Releases nothing: the file is read and closed within <see cref="Fill"/>.</summary>
        public void Dispose()
        {
        }

        /// <summary>Splits the text into lines of fields: commas separate fields, a double-quoted
        /// field may hold commas and line breaks, and "" in it stands for one quote.</summary>
        private static List<List<string>> Parse(string text)
        {
            var lines = new List<List<string>>();
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }

                    EndLine(lines, fields, field);
                    fields = new List<string>();
                }
                else
                {
                    field.Append(c);
                }
            }

            EndLine(lines, fields, field);
            return lines;
        }

        private static void EndLine(List<List<string>> lines, List<string> fields, StringBuilder field)
        {
            // A blank line holds no row.
            if (fields.Count > 0 || field.Length > 0)
            {
                fields.Add(field.ToString());
                lines.Add(fields);
            }

            field.Clear();
        }
    }
}
