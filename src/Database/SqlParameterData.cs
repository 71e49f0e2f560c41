/*
 * Exposes the settings of a DBParametersReader as properties of a single parameter, for the
 * obsolete SQL-specific parameter type. Each instance creates its own reader on first use of the
 * private DBParametersReader property, unless Reader was set beforehand, and every property
 * forwards to that reader. Connection, query, command, data set and table index go to reader-wide
 * members. Column index, column name and null inclusion go to this parameter's dictionary entries.
 * Values are then produced through the inherited ExternalParameterData members, which call the
 * reader with this parameter.
 */
namespace Microsoft.Test.DataDriven.Database
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;

    using Microsoft.Test.DataDriven.Database;
    using Microsoft.Test.DataDriven.ExternalData;

    /// <summary>
    /// Class used to represent a parameter for Sql driven data driven processing.
    /// </summary>
    /// <typeparam name="T">The type of the parameter.</typeparam>
    [Obsolete("This class has been deprecated. Please use the ExternalParameterData class instead.")]
    public class SqlParameterData<T> : ExternalParameterData<T>
    {
        /// <summary>
        /// Entries are pre-seeded so the reader's dictionary lookups for this parameter do not
        /// throw. IncludeNull starts false, so null cells are skipped until it is set.
        /// </summary>
        public SqlParameterData()
            : base()
        {
            // This first access creates the reader when Reader is still null.
            this.DBParametersReader.TableIndexes[this] = -1;
            this.DBParametersReader.ColumnIndexes[this] = -1;
            this.DBParametersReader.ColumnNames[this] = null;
            this.DBParametersReader.IncludeNull[this] = false;
        }

        public string ConnectionString 
        {
            get
            {
                return this.DBParametersReader.ConnectionString;
            }

            set
            {
                this.DBParametersReader.ConnectionString = value;
            }
        }

        public string Query
        {
            get
            {
                return this.DBParametersReader.Query;
            }

            set
            {
                this.DBParametersReader.Query = value;
            }
        }

        /// <summary>
        /// The property is read-only, but the returned dictionary can be filled to add named SQL
        /// parameters to the query.
        /// </summary>
        public IDictionary<string, object> SqlParameters
        {
            get
            {
                return this.DBParametersReader.SqlParameters;
            }
        }

        public SqlCommand Command
        {
            get
            {
                return this.DBParametersReader.Command;
            }

            set
            {
                this.DBParametersReader.Command = value;
            }
        }

        public DataSet DataSet
        {
            get
            {
                return this.DBParametersReader.DataSet;
            }

            set
            {
                this.DBParametersReader.DataSet = value;
            }
        }

        public int ColumnIndex
        {
            get
            {
                return this.DBParametersReader.ColumnIndexes[this];
            }

            set
            {
                this.DBParametersReader.ColumnIndexes[this] = value;
            }
        }

        public string ColumnName
        {
            get
            {
                return this.DBParametersReader.ColumnNames[this];
            }

            set
            {
                this.DBParametersReader.ColumnNames[this] = value;
            }
        }

        /// <summary>
        /// Unlike ColumnIndex, this is the reader-wide table index, so it is shared by every
        /// parameter that uses the same reader. The per-parameter TableIndexes entry stays at -1
        /// from the constructor.
        /// </summary>
        public int TableIndex
        {
            get
            {
                return this.DBParametersReader.TableIndex;
            }

            set
            {
                this.DBParametersReader.TableIndex = value;
            }
        }

        public bool IncludeNull
        {
            get
            {
                return this.DBParametersReader.IncludeNull[this];
            }

            set
            {
                this.DBParametersReader.IncludeNull[this] = value;
            }
        }

        /// <summary>
        /// Reader must hold a DBParametersReader or null. Any other reader type makes the as cast
        /// return null, and each forwarding property then throws NullReferenceException.
        /// </summary>
        private DBParametersReader DBParametersReader
        {
            get
            {
                if (this.Reader == null)
                {
                    this.Reader = new DBParametersReader();
                }

                return this.Reader as DBParametersReader;
            }
        }
    }
}
