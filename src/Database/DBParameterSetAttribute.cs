/*
 * Declares, on a test method, a SQL query whose result rows supply that method's parameter values.
 * The inherited Process method calls CreateReader, which copies the attribute's settings into a
 * new DBParametersReader and passes it back through the reader info. The reader later runs the
 * query and maps result columns to parameters. A TableIndex of -1 leaves the choice of table to
 * the reader's resolution.
 */
namespace Microsoft.Test.DataDriven.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    using Microsoft.Test.DataDriven.Database;
    using Microsoft.Test.DataDriven.ExternalData;
    using Microsoft.Test.Extensions;

    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public sealed class DBParameterSetAttribute : ExternalParameterSetAttribute
    {
        public DBParameterSetAttribute(string connectionString, string query)
        {
            this.ConnectionString = connectionString;
            this.Query = query;
            // Null names and values, left as they are, yield an empty SQL parameter set. Setting
            // only one of them makes CreateReader throw ArgumentNullException.
            this.SqlParameterNames = null;
            this.SqlParameterValues = null;
            this.TableIndex = -1;
            this.ExpandCombinatorials = false;
        }

        public string ConnectionString
        {
            get;
            private set;
        }

        public string Query
        {
            get;
            private set;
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

        public int TableIndex
        {
            get;
            set;
        }

        public bool ExpandCombinatorials
        {
            get;
            set;
        }

        protected override void CreateReader(ExternalParametersReaderInfo readerInfo)
        {
            if (readerInfo == null)
            {
                throw new ArgumentNullException("readerInfo");
            }

            DBParametersReader reader = new DBParametersReader()
            {
                ConnectionString = this.ConnectionString,
                Query = this.Query,
                TableIndex = this.TableIndex,
                ExpandCombinatorials = this.ExpandCombinatorials
            };
            // Names and values are paired by position, so unequal counts or a repeated name throw
            // ArgumentException here, when the reader is created.
            reader.SqlParameters.AddRange(SqlUtilities.CreateSqlParameters(this.SqlParameterNames, this.SqlParameterValues));

            readerInfo.Reader = reader;
        }
    }
}
