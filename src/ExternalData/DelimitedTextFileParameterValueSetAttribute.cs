/*
 * Attribute on one method parameter that ties it to a column of a delimited text file, chosen by
 * index or by name. When a file is named, it builds its own reader that holds just this parameter.
 * Without a file, it registers the parameter with each delimited file reader already found among
 * the discovered processors, so that reader also fills this parameter.
 */
using System;
using System.Linq;

namespace Microsoft.Test.DataDriven.ExternalData
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = true)]
    public sealed class DelimitedTextFileParameterValueSetAttribute : ExternalParameterValueSetAttribute
    {
        public DelimitedTextFileParameterValueSetAttribute()
        {
            this.HeaderSize = 0;
            this.TrailerSize = 0;
            // -1 means no explicit index, so the reader falls back to the column name or the
            // parameter name.
            this.ColumnIndex = -1;
        }

        public string File { get; set; }

        public int HeaderSize { get; set; }

        public int TrailerSize { get; set; }

        public int ColumnIndex { get; set; }

        public string ColumnName { get; set; }

        protected override void CreateParameterAndReader(ExternalParametersReaderInfo readerInfo)
        {
            if (readerInfo == null)
            {
                throw new ArgumentNullException("readerInfo");
            }
            
            // The parameter data is created before either branch, so both branches use the same
            // object as the dictionary key.
            readerInfo.ParameterData = readerInfo.ParameterInfo.CreateExternalParameterData();

            if (!string.IsNullOrEmpty(this.File))
            {
                DelimitedTextFileParametersReader reader = new DelimitedTextFileParametersReader()
                {
                    File = this.File,
                    HeaderSize = this.HeaderSize,
                    TrailerSize = this.TrailerSize,
                };
                reader.ColumnIndexes[readerInfo.ParameterData] = this.ColumnIndex;
                reader.ColumnNames[readerInfo.ParameterData] = this.ColumnName;
                reader.Parameters.Add(readerInfo.ParameterData);
                
                readerInfo.Reader = reader;
                readerInfo.ParameterData.SetExternalParametersReader(reader);
            }
            else
            {
                // The match is on the exact reader type, so readers of derived types are skipped.
                // If no reader matches, the parameter is not registered anywhere.
                readerInfo.PostProcessingArgs.DiscoveredProcessors.Cast<ExternalParametersProcessor>()
                    .Where(processor => processor.Reader.GetType() == typeof(DelimitedTextFileParametersReader))
                    .Select(processor => processor.Reader as DelimitedTextFileParametersReader)
                    .ForEach(
                        x =>
                        {
                            x.ColumnIndexes[readerInfo.ParameterData] = this.ColumnIndex;
                            x.ColumnNames[readerInfo.ParameterData] = this.ColumnName;
                            x.Parameters.Add(readerInfo.ParameterData);
                        });
            }
        }
    }
}
