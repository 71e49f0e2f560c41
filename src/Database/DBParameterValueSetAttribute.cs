/*
 * Binds one test method parameter to a column of a SQL query result. After discovery finishes, the
 * base class calls CreateParameterAndReader, which creates the parameter's data. When a connection
 * string is set, it gives that data a reader of its own. Otherwise it registers its column
 * settings with each DBParametersReader already discovered for the method, such as one made by
 * DBParameterSetAttribute. The settings are stored in the reader's per-parameter dictionaries,
 * keyed by the new parameter data.
 */
namespace Microsoft.Test.DataDriven.Database
{
    using System;
    using System.Linq;

    using Microsoft.Test.DataDriven.Database;
    using Microsoft.Test.DataDriven.ExternalData;
    using Microsoft.Test.Extensions;

    [AttributeUsage(AttributeTargets.Parameter, Inherited = true, AllowMultiple = true)]
    public sealed class DBParameterValueSetAttribute : ExternalParameterValueSetAttribute
    {
        public DBParameterValueSetAttribute()
        {
            // Empty arrays, rather than null, yield an empty SQL parameter set. The -1 indexes
            // mean the column and table are found by name or by the reader's defaults.
            this.SqlParameterNames = new string[] { };
            this.SqlParameterValues = new object[] { };
            this.ColumnIndex = -1;
            this.TableIndex = -1;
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

        public string[] SqlParameterNames
        {
            get;
            set;
        }

        public object[] SqlParameterValues
        {
            get;
            set;
        }

        public int ColumnIndex
        {
            get;
            set;
        }

        public string ColumnName
        {
            get;
            set;
        }

        public int TableIndex
        {
            get;
            set;
        }

        public bool IncludeNull
        {
            get;
            set;
        }

        protected override void CreateParameterAndReader(ExternalParametersReaderInfo readerInfo)
        {
            if (readerInfo == null)
            {
                throw new ArgumentNullException("readerInfo");
            }

            readerInfo.ParameterData = readerInfo.ParameterInfo.CreateExternalParameterData();
            
            if (!string.IsNullOrEmpty(this.ConnectionString))
            {
                DBParametersReader reader = new DBParametersReader()
                {
                    ConnectionString = this.ConnectionString,
                    Query = this.Query
                };

                reader.SqlParameters.AddRange(SqlUtilities.CreateSqlParameters(this.SqlParameterNames, this.SqlParameterValues));

                // Every dictionary must get an entry for this parameter, because the reader reads
                // them by indexer and would throw KeyNotFoundException for a missing key.
                reader.ColumnIndexes[readerInfo.ParameterData] = this.ColumnIndex;
                reader.ColumnNames[readerInfo.ParameterData] = this.ColumnName;
                reader.IncludeNull[readerInfo.ParameterData] = this.IncludeNull;
                reader.TableIndexes[readerInfo.ParameterData] = this.TableIndex;
                reader.Parameters.Add(readerInfo.ParameterData);

                readerInfo.Reader = reader;
                readerInfo.ParameterData.SetExternalParametersReader(reader);
            }
            else
            {
                // Processors are matched on the exact DBParametersReader type, so readers of
                // derived types are left out. Every discovered processor must be an
                // ExternalParametersProcessor, or Cast throws. If no processor matches, no reader
                // receives these settings and readerInfo.Reader is not set here.
                readerInfo.PostProcessingArgs.DiscoveredProcessors.Cast<ExternalParametersProcessor>()
                    .Where(processor => processor.Reader.GetType() == typeof(DBParametersReader))
                    .Select(processor => processor.Reader as DBParametersReader)
                    .ForEach(x =>
                    {
                        x.ColumnIndexes[readerInfo.ParameterData] = this.ColumnIndex;
                        x.ColumnNames[readerInfo.ParameterData] = this.ColumnName;
                        x.IncludeNull[readerInfo.ParameterData] = this.IncludeNull;
                        x.TableIndexes[readerInfo.ParameterData] = this.TableIndex;
                        x.Parameters.Add(readerInfo.ParameterData);
                    });
            }
        }
    }
}
