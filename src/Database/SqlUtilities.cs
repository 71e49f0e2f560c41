/*
 * Builds SQL commands for DBParametersReader and chooses the table and column indexes that map
 * query results to parameters. The CreateSqlCommand overloads all funnel into the one taking a
 * name-to-value dictionary, which makes an unopened connection and a command with one SqlParameter
 * per entry. ResolveParametersWithoutExpansion runs after the data set is loaded. It uses the only
 * table when there is one, otherwise asks ResolveTable for the first fitting table. It then asks
 * ResolveColumns to fill in missing column indexes, writing the results back into the reader's
 * dictionaries.
 */
namespace Microsoft.Test.DataDriven.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    internal static class SqlUtilities
    {
        internal static IDictionary<string, object> CreateSqlParameters(IList<string> sqlParameterNames, IList<object> sqlParameterValues)
        {
            if (sqlParameterValues != null && sqlParameterNames == null)
            {
                throw new ArgumentNullException("sqlParameterNames");
            }

            if (sqlParameterNames != null && sqlParameterValues == null)
            {
                throw new ArgumentNullException("sqlParameterValues");
            }

            Dictionary<string, object> sqlParameters = new Dictionary<string, object>();
            if (sqlParameterNames != null || sqlParameterValues != null)
            {
                if (sqlParameterNames.Count != sqlParameterValues.Count)
                {
                    throw new ArgumentException(
                        "The number of SQL parameter values must equal the number of names specified.",
                        "sqlParameterValues");
                }

                sqlParameters = new Dictionary<string, object>();

                for (int x = 0; x < sqlParameterNames.Count; x++)
                {
                    sqlParameters.Add(sqlParameterNames[x], sqlParameterValues[x]);
                }
            }

            return sqlParameters;
        }

        internal static SqlCommand CreateSqlCommand(string connectionString, string query)
        {
            if (connectionString == null)
            {
                throw new ArgumentNullException("connectionString");
            }

            // Null names and values lead to an empty dictionary, so the command gets no SQL
            // parameters.
            return SqlUtilities.CreateSqlCommand(connectionString, query, null, null);
        }

        internal static SqlCommand CreateSqlCommand(string connectionString, string query, IList<string> sqlParameterNames, IList<object> sqlParameterValues)
        {
            if (connectionString == null)
            {
                throw new ArgumentNullException("connectionString");
            }

            return SqlUtilities.CreateSqlCommand(connectionString, query, SqlUtilities.CreateSqlParameters(sqlParameterNames, sqlParameterValues));
        }

        internal static SqlCommand CreateSqlCommand(string connectionString, string query, IDictionary<string, object> sqlParameters)
        {
            if (connectionString == null)
            {
                throw new ArgumentNullException("connectionString");
            }

            // The connection is created but not opened, and the caller is responsible for opening
            // and closing it.
            SqlConnection connection = new SqlConnection(connectionString);
            SqlCommand command = connection.CreateCommand();
            command.CommandText = query ?? string.Empty;

            if (sqlParameters != null && sqlParameters.Count > 0)
            {
                foreach (string sqlParameterName in sqlParameters.Keys)
                {
                    // Dictionary keys are used exactly as given for the parameter names.
                    command.Parameters.Add(new SqlParameter(sqlParameterName, sqlParameters[sqlParameterName]));
                }
            }

            return command;
        }

        /// <summary>
        /// Resolve the specified parameters that don't have explicit table and columns associated with them.
        /// </summary>
        /// <param name="reader">The reader to perform the resolution on.</param>
        /// <returns>Returns the index of the found table, -1 if none is found.</returns>
        internal static int ResolveParametersWithoutExpansion(DBParametersReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // A lone table is taken without checking its columns.
            if (reader.TableIndex < 0 && reader.DataSet.Tables.Count == 1)
            {
                reader.TableIndex = 0;
            }

            // This is checked before table resolution, so preset column indexes alone skip
            // ResolveColumns. If every index is preset and no table fits, -1 is returned without
            // throwing.
            bool allColumnsDefined = DetermineAllColumnsDefined(reader);

            if (reader.TableIndex < 0)
            {
                reader.TableIndex = ResolveTable(reader);
            }

            if (!allColumnsDefined && reader.TableIndex >= 0)
            {
                allColumnsDefined = ResolveColumns(reader);
            }

            if (!allColumnsDefined)
            {
                // Reached when some but not all parameters map to columns, or when no table could
                // be found for undefined columns.
                throw new NotSupportedException();
            }

            return reader.TableIndex;
        }

        private static bool DetermineAllColumnsDefined(DBParametersReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            bool allColumnsDefined = true;

            // An empty parameter list counts as fully defined.
            for (int x = 0; x < reader.Parameters.Count && allColumnsDefined; x++)
            {
                ParameterData parameter = reader.Parameters[x];

                if (!reader.ColumnIndexes.ContainsKey(parameter) ||
                    reader.ColumnIndexes[parameter] < 0)
                {
                    allColumnsDefined = false;
                    break;
                }
            }

            return allColumnsDefined;
        }

        /// <summary>
        /// Returns the index of the first table that has at least as many columns as there are
        /// parameters and whose columns satisfy every parameter's settings, or -1 if there is none.
        /// </summary>
        private static int ResolveTable(DBParametersReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            int tableIndex = -1;

            // Search the tables for one that can define these parameters.
            for (int x = 0; x < reader.DataSet.Tables.Count; x++)
            {
                if (reader.DataSet.Tables[x].Columns.Count >= reader.Parameters.Count)
                {
                    // Get a dictionary of the column names for keeping track of newly found columns
                    Dictionary<int, string> columnMap = new Dictionary<int, string>();
                    for (int c = 0; c < reader.DataSet.Tables[x].Columns.Count; c++)
                    {
                        columnMap.Add(c, reader.DataSet.Tables[x].Columns[c].ColumnName.ToUpperInvariant());
                    }

                    bool found = true;
                    foreach (ParameterData parameter in reader.Parameters)
                    {
                        int index = reader.ColumnIndexes.ContainsKey(parameter) ?
                            reader.ColumnIndexes[parameter] :
                            -1;

                        string name = reader.ColumnNames.ContainsKey(parameter) ?
                            reader.ColumnNames[parameter] :
                            null;

                        if (!string.IsNullOrEmpty(name))
                        {
                            name = name.ToUpperInvariant();
                        }

                        // See if this parameter has been defined to a column.
                        if (index >= 0)
                        {
                            if (!string.IsNullOrEmpty(name))
                            {
                                // Verify the parameter is defined by the current column being checked.
                                if (!columnMap.ContainsKey(index) || columnMap[index] != name)
                                {
                                    found = false;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Verify that this parameter can be defined by the table.
                            if (!string.IsNullOrEmpty(name) && !columnMap.ContainsValue(name))
                            {
                                found = false;
                                break;
                            }
                        }
                    }

                    if (found)
                    {
                        tableIndex = x;
                        break;
                    }
                }
            }

            return tableIndex;
        }

        /// <summary>
        /// Maps each parameter to a column of the reader-wide table, even when the parameter has
        /// its own table index, and records the mapping in ColumnIndexes. Returns true when every
        /// parameter is mapped. When none is mapped, columns are assigned by parameter position and
        /// true is returned. A partial mapping returns false.
        /// </summary>
        private static bool ResolveColumns(DBParametersReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            bool allColumnsDefined = false;

            Dictionary<ParameterData, int> missingColumnMappings = new Dictionary<ParameterData, int>();

            foreach (ParameterData parameter in reader.Parameters)
            {
                // Enforce that every parameter points at the same table.
                if (!reader.TableIndexes.ContainsKey(parameter) || reader.TableIndexes[parameter] < 0)
                {
                    // Parameters without a table of their own are pinned to the reader-wide table,
                    // which ExpandValues and CalculateExpandedValueCount then read.
                    reader.TableIndexes[parameter] = reader.TableIndex;
                }

                if (reader.ColumnIndexes.ContainsKey(parameter) && reader.ColumnIndexes[parameter] >= 0)
                {
                    missingColumnMappings.Add(parameter, reader.ColumnIndexes[parameter]);
                }
                else
                {
                    // The configured column name wins over the parameter's own name; otherwise the
                    // first column with the parameter's name is taken.
                    for (int x = 0; x < reader.DataSet.Tables[reader.TableIndex].Columns.Count; x++)
                    {
                        if (reader.ColumnNames.ContainsKey(parameter) &&
                            string.Equals(reader.DataSet.Tables[reader.TableIndex].Columns[x].ColumnName,
                            reader.ColumnNames[parameter], StringComparison.OrdinalIgnoreCase))
                        {
                            // A match on the configured name replaces any earlier match on the
                            // parameter name and ends the search.
                            reader.ColumnIndexes[parameter] = x;
                            missingColumnMappings[parameter] = x;
                            break;
                        }
                        else if (!missingColumnMappings.ContainsKey(parameter) &&
                            string.Equals(reader.DataSet.Tables[reader.TableIndex].Columns[x].ColumnName,
                            parameter.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            // Only the first column with the parameter's name is taken, and the
                            // ContainsKey check also keeps Add from throwing on a second match.
                            reader.ColumnIndexes[parameter] = x;
                            missingColumnMappings.Add(parameter, x);
                        }
                    }
                }
            }

            if (missingColumnMappings.Keys.Count == reader.Parameters.Count)
            {
                allColumnsDefined = true;
            }
            else if (missingColumnMappings.Keys.Count == 0)
            {
                // For example, three parameters with no name matches get columns 0, 1 and 2 in
                // list order, which PrepareParameters may already have sorted into method order.
                for (int x = 0; x < reader.Parameters.Count; x++)
                {
                    // Insert a default column index of the parameter order to ensure
                    // any table that has at least as many columns can be used.
                    reader.ColumnIndexes[reader.Parameters[x]] = x;
                }

                allColumnsDefined = true;
            }

            return allColumnsDefined;
        }
    }

}
