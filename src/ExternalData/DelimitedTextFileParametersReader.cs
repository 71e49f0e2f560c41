/*
 * Loads a delimited text file through the OLE DB text provider into a DataTable and serves its
 * contents as test parameter values. The table is loaded lazily and only once, on the first call
 * to AddParameters, AddRows, CalculateExpandedValueCount or ExpandValues. After loading, header
 * and trailer rows are trimmed and each parameter is mapped to a column index. Parameters,
 * ColumnIndexes and ColumnNames are shared state that the parameter attributes fill before
 * loading. AddRows copies whole rows, while ExpandValues yields the distinct values of one column.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Test.Extensions;

namespace Microsoft.Test.DataDriven.ExternalData
{
    public class DelimitedTextFileParametersReader : ExternalParametersReader, IParameterColumnsReader
    {
        /// <summary>
        /// {0} receives the file's directory, which the text provider uses as the data source. {1}
        /// is Yes or No, telling the provider whether the first line holds column names.
        /// </summary>
        private const string OleDbConnectionStringFormat = @"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=""{0}\""; Extended Properties=""text;HDR={1};FMT=Delimited""";
        private const string OleDbQueryFormat = "SELECT * FROM [{0}]";

        public DelimitedTextFileParametersReader()
        {
            this.HeaderSize = 0;
            this.TrailerSize = 0;
            this.ExpandCombinatorials = false;

            this.Parameters = new List<ParameterData>();
            this.ColumnIndexes = new Dictionary<ParameterData, int>();
            this.ColumnNames = new Dictionary<ParameterData,string>();
        }

        public string File { get; set; }

        public int HeaderSize { get; set; }

        public int TrailerSize { get; set; }

        public DataTable DataTable { get; set; }

        public IList<ParameterData> Parameters { get; private set; }

        public Dictionary<ParameterData, int> ColumnIndexes { get; private set; }

        public Dictionary<ParameterData, string> ColumnNames { get; private set; }

        public override void AddParameters(Processing.PreExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Parameters are collected and the table is loaded first, so the loop below binds
            // every parameter to this reader, including any created just now.
            PrepareParameters(args);

            foreach (ParameterData paramData in this.Parameters)
            {
                paramData.SetExternalParametersReader(this);
            }

            // Only parameters not already present anywhere in the args' parameter tree are added,
            // so none is added twice.
            args.Add(from parameter in this.Parameters
                     where !args.Parameters.FlattenParameterData().Contains(parameter)
                     select parameter);
        }

        public override void AddRows(Processing.PreExpansionEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }
            
            PrepareParameters(args);

            // This reader is passed along with the rows, so the copy can use its
            // parameter-to-column mapping.
            this.DataTable.CopyToCompoundCollection(this, args.Rows);
        }

        public override long CalculateExpandedValueCount(ParameterData parameterData)
        {
            this.RetrieveData();

            // Every row is counted, including rows whose value repeats, so this count can exceed
            // the number of values ExpandValues returns.
            return this.DataTable.Rows.Count;
        }

        public override ExpandedValueCollection ExpandValues(ParameterData parameterData)
        {
            if (parameterData == null)
            {
                throw new ArgumentNullException("parameterData");
            }
            
            ExpandedValueCollection valueCollection = null;
            this.RetrieveData();
            long valueCount = this.CalculateExpandedValueCount(parameterData);
            // The collection is sized by an int, so a count above Int32.MaxValue is rejected
            // before the cast.
            if (valueCount > Int32.MaxValue)
            {
                throw new OverflowException(ErrorMessages.AttemptToExpandPastMaxInt);
            }
            valueCollection = new ExpandedValueCollection((int)valueCount);
            // Distinct values are collected in first-seen order and compared by Equals. For
            // example, a column holding 5, 7, 5 yields two values, 5 then 7, each converted to the
            // parameter type using invariant culture.
            ArrayList existingValues = new ArrayList();
            object val;
            foreach (DataRow dr in this.DataTable.Rows)
            {
                val = dr[this.ColumnIndexes[parameterData]];
                if (!existingValues.Contains(val))
                {
                    existingValues.Add(val);
                    valueCollection.Add(new ExpandedValue(Convert.ChangeType(val, parameterData.ParameterType, CultureInfo.InvariantCulture), parameterData.ParameterType));
                }
            }

            return valueCollection;
        }

        private void RetrieveData()
        {
            if (this.DataTable == null)
            {
                this.UpdatePath();
                
                if (!System.IO.File.Exists(this.File))
                {
                    throw new NotSupportedException();
                }

                string fileName = Path.GetFileName(this.File);
                string filePath = Path.GetDirectoryName(this.File);
                // A HeaderSize of 0 gives No, so every line is data. Any positive size gives Yes,
                // so the first line becomes the column names.
                string connectionString = string.Format(CultureInfo.InvariantCulture, OleDbConnectionStringFormat, filePath, this.HeaderSize > 0 ? "Yes" : "No");
                string selectStatement = string.Format(CultureInfo.InvariantCulture, OleDbQueryFormat, fileName);

                this.DataTable = new DataTable();
                this.DataTable.Locale = CultureInfo.InvariantCulture;

                using (OleDbDataAdapter adapter = new OleDbDataAdapter(selectStatement, connectionString))
                {
                    try
                    {
                        adapter.Fill(this.DataTable);
                    }
                    catch
                    {
                        // The partly filled table is discarded and DataTable is set to null, so a
                        // later call loads the file again instead of using partial data. The
                        // exception is then rethrown.
                        if (this.DataTable != null)
                        {
                            this.DataTable.Dispose();
                            this.DataTable = null;
                        }
                        throw;
                    }
                }

                this.UpdateDataForHeaderAndTrailer();

                this.ResolveColumns();
            }
        }

        private void PrepareParameters(Processing.PreExpansionEventArgs args)
        {
            // Builds parameter data from the method's parameters and adds it to the list. The
            // current list is passed to the extension.
            this.Parameters.AddRange(args.MethodInfo.GetParameters().CreateExternalParameters(this.Parameters));

            this.RetrieveData();

            // Unless combinatorial expansion is requested, this reader's parameters are removed
            // from the args' parameters and reordered to match the method's parameter order.
            if (!this.ExpandCombinatorials)
            {
                foreach (ParameterData parameterData in this.Parameters)
                {
                    args.Parameters.Remove(parameterData);
                }

                this.Parameters.SortByParameters(args.MethodInfo);
            }
        }

        private void UpdatePath()
        {
            // A relative path is first tried against the directory of the executing assembly. If
            // no file exists there, the path stays as given and File.Exists resolves it against
            // the working directory.
            if (!Path.IsPathRooted(this.File))
            {
                string fullPath = string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetPath()), this.File);

                if (System.IO.File.Exists(fullPath))
                {
                    this.File = fullPath;
                }
            }
        }

        private void UpdateDataForHeaderAndTrailer()
        {
            //Delete the first HeaderSize - 1  rows because DataBase has already treated the first row as header row by default;
            for (int i = 0; i < (this.HeaderSize - 1); i++)
            {
                // For example, with HeaderSize 3 the provider already used line one as names, so
                // two more rows are removed. A HeaderSize of 0 or 1 removes nothing.
                this.DataTable.Rows.RemoveAt(0);
            }

            for (int i = 0; i < this.TrailerSize; i++)
            {
                // Removes the last TrailerSize rows. A TrailerSize larger than the remaining row
                // count makes RemoveAt throw.
                this.DataTable.Rows.RemoveAt(this.DataTable.Rows.Count - 1);
            }
        }

        /// <summary>
        /// Maps each parameter to a column index: an explicit index of zero or more wins, then a
        /// configured column name, then the first column with the parameter name, both compared
        /// ignoring case.
        /// </summary>
        private bool ResolveColumns()
        {
            bool resolutionCompleted = false;
            
            Dictionary<ParameterData, int> resolvedColumns = new Dictionary<ParameterData, int>();
            foreach (ParameterData parameterData in this.Parameters)
            {
                // An explicit index is used as given, without checking it against the table's
                // column count.
                if (this.ColumnIndexes.ContainsKey(parameterData) && (this.ColumnIndexes[parameterData] >= 0))
                {
                    resolvedColumns.Add(parameterData, this.ColumnIndexes[parameterData]);
                    continue;
                }
                else
                {
                    for (int columnIndex = 0; columnIndex < this.DataTable.Columns.Count; columnIndex++)
                    {
                        // A match on the configured name ends the scan and overwrites any earlier
                        // match on the parameter name. A null configured name never matches.
                        if (this.ColumnNames.ContainsKey(parameterData) && string.Equals(this.DataTable.Columns[columnIndex].ColumnName, this.ColumnNames[parameterData], StringComparison.OrdinalIgnoreCase))
                        {
                            this.ColumnIndexes[parameterData] = columnIndex;
                            resolvedColumns[parameterData] = columnIndex;
                            break;
                        }
                        else if (!resolvedColumns.ContainsKey(parameterData) && string.Equals(this.DataTable.Columns[columnIndex].ColumnName, parameterData.Name, StringComparison.OrdinalIgnoreCase)) 
                        {
                            // Without a configured-name match, the first column whose name equals
                            // the parameter name is kept. Later columns with the same name fail
                            // the ContainsKey guard.
                            this.ColumnIndexes[parameterData] = columnIndex;
                            resolvedColumns.Add(parameterData, columnIndex);
                        }
                    }
                } 
            }

            // Returns true when every parameter is mapped. A partial match leaves the rest
            // unmapped and returns false.
            if (resolvedColumns.Keys.Count == this.Parameters.Count)
            {
                resolutionCompleted = true;
            }
            else if (resolvedColumns.Keys.Count == 0)
            {
                // When nothing matched, parameters map by position. For example, three parameters
                // with unrelated headers get columns 0, 1 and 2 in list order.
                for (int columnIndex = 0; columnIndex < this.Parameters.Count; columnIndex++)
                {
                    this.ColumnIndexes[this.Parameters[columnIndex]] = columnIndex;
                }
                
                resolutionCompleted = true;
            }

            return resolutionCompleted;            
        }
    }
}
