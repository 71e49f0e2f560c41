/*
 * Reads test parameter values from the result of a SQL query, in two modes. For row-wise use,
 * AddParameters and AddRows call PrepareParameters, which loads the data, resolves one table and a
 * column per parameter, and then either copies whole rows or adds parameters for separate
 * expansion. For value-wise use, CalculateExpandedValueCount and ExpandValues resolve a single
 * parameter and return the distinct values of its column. The query result is cached in DataSet
 * after the first load. The per-parameter settings live in dictionaries keyed by ParameterData,
 * which must hold an entry for each parameter that is resolved or expanded.
 */
namespace Microsoft.Test.DataDriven.Database
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;

    using Microsoft.Test.DataDriven.ExternalData;
    using Microsoft.Test.Extensions;

    public class DBParametersReader : ExternalParametersReader, IParameterColumnsReader
    {
        /// <summary>
        /// Parameters already resolved on the value-wise path, so that a successful Resolve runs
        /// only once per parameter.
        /// </summary>
        private List<ParameterData> resolvedParameters;

        public DBParametersReader()
            : base()
        {
            this.resolvedParameters = new List<ParameterData>();

            this.SqlParameters = new Dictionary<string, object>();
            this.Parameters = new List<ParameterData>();
            this.ColumnIndexes = new Dictionary<ParameterData, int>();
            this.ColumnNames = new Dictionary<ParameterData, string>();
            this.IncludeNull = new Dictionary<ParameterData, bool>();
            // -1 means no reader-wide table has been chosen yet. A per-parameter entry in
            // TableIndexes of 0 or more takes precedence over it.
            this.TableIndex = -1;
            this.TableIndexes = new Dictionary<ParameterData, int>();
        }

        public string ConnectionString
        {
            get;
            set;
        }

        public string Query
        {
            get;
            set;
        }

        public IDictionary<string, object> SqlParameters
        {
            get;
            private set;
        }

        public SqlCommand Command
        {
            get;
            set;
        }

        public DataSet DataSet
        {
            get;
            set;
        }

        public IList<ParameterData> Parameters
        {
            get;
            private set;
        }

        public Dictionary<ParameterData, int> ColumnIndexes
        {
            get;
            private set;
        }

        public Dictionary<ParameterData, string> ColumnNames
        {
            get;
            private set;
        }

        public int TableIndex
        {
            get;
            set;
        }

        public Dictionary<ParameterData, int> TableIndexes
        {
            get;
            private set;
        }

        public Dictionary<ParameterData, bool> IncludeNull
        {
            get;
            private set;
        }
        
        public override void AddParameters(Processing.PreExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            this.PrepareParameters(args);

            foreach (ParameterData parameter in this.Parameters)
            {
                parameter.SetExternalParametersReader(this);
            }

            // Only parameters not already present in args, after flattening, are added, so a
            // parameter that is already registered is not added twice.
            args.Add(this.Parameters.Where(parameter => !args.Parameters.FlattenParameterData().Contains(parameter)));
        }

        public override void AddRows(Processing.PreExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            this.PrepareParameters(args);

            // TableIndex was set by PrepareParameters just above, and the rows of that table are
            // copied into args.Rows through this reader.
            this.DataSet.Tables[this.TableIndex].CopyToCompoundCollection(this, args.Rows);
        }

        public override long CalculateExpandedValueCount(ParameterData parameterData)
        {
            this.RetrieveData(parameterData);

            // This counts all rows, including duplicates and nulls, so ExpandValues may return
            // fewer values than this capacity. The table is the one ExpandValues reads.
            return this.DataSet.Tables[this.TableIndexes[parameterData] >= 0 ? this.TableIndexes[parameterData] : this.TableIndex].Rows.Count;
        }

        public override ExpandedValueCollection ExpandValues(ParameterData parameterData)
        {
            if (parameterData == null)
            {
                throw new ArgumentNullException("parameterData");
            }

            ExpandedValueCollection results = null;

            // When expanding values we will get all of the unique values for the specified column.
            try
            {
                this.RetrieveData(parameterData);

                // The count is the raw row total and serves only as the list's capacity. Past
                // int.MaxValue it cannot fit an int, so OverflowException is thrown.
                long count = this.CalculateExpandedValueCount(parameterData);
                if (count > int.MaxValue)
                {
                    throw new OverflowException(ErrorMessages.AttemptToExpandPastMaxInt);
                }

                results = new ExpandedValueCollection(checked((int)count));

                // Values are deduplicated with ArrayList.Contains, which compares by Equals. For
                // example, column values 3, 3, DBNull and 5 with IncludeNull false give a capacity
                // of 4 and the results 3 and 5.
                ArrayList usedValues = new ArrayList();

                int tableIndex = this.TableIndexes[parameterData] >= 0 ? this.TableIndexes[parameterData] : this.TableIndex;

                foreach (DataRow row in this.DataSet.Tables[tableIndex].Rows)
                {
                    // After RetrieveData, the column index is either resolved or defaulted to 0 by
                    // Resolve.
                    object value = row[this.ColumnIndexes[parameterData]];
                    if (!usedValues.Contains(value))
                    {
                        // A DBNull cell is kept only when IncludeNull is set for this parameter,
                        // and then only once, as a null value.
                        if (value != DBNull.Value || this.IncludeNull[parameterData])
                        {
                            usedValues.Add(value);
                            if (value == DBNull.Value)
                            {
                                results.Add(new ExpandedValue(null, parameterData.ParameterType));
                            }
                            else
                            {
                                // Cells are converted to the parameter's type using the invariant
                                // culture. A cell that cannot be converted throws, and the
                                // exception reaches the catch below.
                                results.Add(new ExpandedValue(
                                    Convert.ChangeType(value, parameterData.ParameterType, CultureInfo.InvariantCulture),
                                    parameterData.ParameterType));
                            }
                        }
                    }
                }
            }
            catch
            {
                // On any failure the cached DataSet is dropped and disposed, so the next call
                // queries the database again. The exception is then rethrown unchanged.
                if (this.DataSet != null)
                {
                    // Clear the DataSet to free memory if an error occurs.
                    DataSet tempDataSet = this.DataSet;
                    this.DataSet = null;
                    tempDataSet.Dispose();
                }

                throw;
            }

            return results;
        }

        private void RetrieveData(ParameterData parameterData)
        {
            try
            {
                this.RetrieveData();

                // The parameter must be resolved in order for associated values to be retrieved.
                if (!this.resolvedParameters.Contains(parameterData))
                {
                    // A parameter that fails to resolve is not recorded and is tried again on the
                    // next call, by which time Resolve has set the default table and column.
                    if (this.Resolve(true, parameterData))
                    {
                        this.resolvedParameters.Add(parameterData);
                    }
                }
            }
            catch
            {
                // We always clear the data set if we get an exception.
                this.DataSet = null;
                throw;
            }
            finally
            {
                // Always close the connection -- we don't know what the usage pattern
                // will be from the calling code.
                if (this.Command != null)
                {
                    if (this.Command.Connection != null)
                    {
                        this.Command.Connection.Close();
                    }

                    this.Command = null;
                }
            }
        }

        /// <summary>
        /// Loads the query result once and caches it in DataSet, reusing an existing Command.
        /// Unlike the overload that takes a parameter, this one leaves the command's connection as
        /// it is.
        /// </summary>
        private void RetrieveData()
        {
            if (this.DataSet == null)
            {
                if (this.Command == null)
                {
                    this.Command = SqlUtilities.CreateSqlCommand(this.ConnectionString, this.Query, this.SqlParameters);
                }

                this.DataSet = this.Command.RetrieveData();
            }
        }

        private void PrepareParameters(Processing.PreExpansionEventArgs args)
        {
            // Create external parameters for any args that haven't already been handled
            // with custom attributes.
            this.Parameters.AddRange(args.MethodInfo.GetParameters().CreateExternalParameters(this.Parameters));
            this.RetrieveData();

            // Remove any parameters that aren't going to be expanded.
            if (!this.ExpandCombinatorials)
            {
                // Without combinatorial expansion, the reader's parameters are removed from the
                // general parameter list, so their values come only from whole rows. They are also
                // sorted into the method's parameter order.
                foreach (ParameterData parameter in this.Parameters)
                {
                    args.Parameters.Remove(parameter);
                }

                this.Parameters.SortByParameters(args.MethodInfo);
            }

            // Picks the table and fills in missing column indexes. It throws NotSupportedException
            // when the columns of some parameters cannot be resolved.
            this.TableIndex = SqlUtilities.ResolveParametersWithoutExpansion(this);
        }

        /// <summary>
        /// Resolves the table and column for one parameter, preferring a per-parameter table index
        /// over the reader-wide one. With a known table, a missing column index is searched for by
        /// name. With only a column index, useDefault picks the first table with more columns than
        /// that index. With neither, the first table with a name match is used. A table found by
        /// search is stored in the reader-wide TableIndex, so later parameters share it. When
        /// unresolved and useDefault is set, table and column fall back to 0, yet false is still
        /// returned.
        /// </summary>
        public virtual bool Resolve(bool useDefault, ParameterData parameterData)
        {
            bool resolved = false;

            if (this.TableIndex >= 0 || this.TableIndexes[parameterData] >= 0)
            {
                int tableIndex = this.TableIndexes[parameterData] >= 0 ? this.TableIndexes[parameterData] : this.TableIndex;

                if (this.ColumnIndexes[parameterData] < 0)
                {
                    resolved = this.Resolve(this.DataSet.Tables[tableIndex], parameterData);
                }
                else
                {
                    resolved = true;
                }
            }
            else if (this.ColumnIndexes[parameterData] >= 0)
            {
                if (useDefault)
                {
                    // Choose the first table that has at least as many columns as the index of this parameter
                    for (int tableIndex = 0; tableIndex < this.DataSet.Tables.Count; tableIndex++)
                    {
                        // For example, a column index of 2 skips tables with 1 or 2 columns and
                        // takes the first table with 3 or more.
                        if (this.DataSet.Tables[tableIndex].Columns.Count > this.ColumnIndexes[parameterData])
                        {
                            this.TableIndex = tableIndex;
                            resolved = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int tableIndex = 0; tableIndex < this.DataSet.Tables.Count; tableIndex++)
                {
                    if (this.Resolve(this.DataSet.Tables[tableIndex], parameterData))
                    {
                        this.TableIndex = tableIndex;
                        resolved = true;
                        break;
                    }
                }
            }

            if (!resolved)
            {
                if (useDefault)
                {
                    if (this.TableIndex < 0)
                    {
                        this.TableIndex = 0;
                    }

                    if (this.ColumnIndexes[parameterData] < 0)
                    {
                        this.ColumnIndexes[parameterData] = 0;
                    }
                }
            }

            return resolved;
        }

        /// <summary>
        /// Matches the configured column name first, then the parameter name, both
        /// case-insensitively; the first column of each kind wins.
        /// </summary>
        private bool Resolve(DataTable table, ParameterData parameterData)
        {
            bool resolved = false;
            // For example, with columns Id, name and Value, a configured name of VALUE and a
            // parameter named name, column 1 is taken first on the parameter name. Column 2 then
            // replaces it on the configured name, and the loop stops.
            for (int x = 0; x < table.Columns.Count; x++)
            {
                if (string.Equals(table.Columns[x].ColumnName, this.ColumnNames[parameterData], StringComparison.OrdinalIgnoreCase))
                {
                    this.ColumnIndexes[parameterData] = x;
                    resolved = true;
                    break;
                }
                else if (!resolved && string.Equals(table.Columns[x].ColumnName, parameterData.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.ColumnIndexes[parameterData] = x;
                    resolved = true;
                }
            }

            return resolved;
        }
    }
}
