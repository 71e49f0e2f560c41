/*
 * Attribute placed on a test method, possibly more than once, that names a delimited text file
 * supplying whole parameter sets. It only stores its settings and, when asked, passes them to a
 * new file reader through the supplied reader info.
 */
using System;

namespace Microsoft.Test.DataDriven.ExternalData
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class DelimitedTextFileParameterSetAttribute : ExternalParameterSetAttribute
    {
        public DelimitedTextFileParameterSetAttribute(string file)
        {
            this.File = file;
            this.HeaderSize = 0;
            this.TrailerSize = 0;
            this.ExpandCombinatorials = false;
        }

        public string File { get; private set; }

        public int HeaderSize { get; set; }

        public int TrailerSize { get; set; }

        public bool ExpandCombinatorials { get; set; }

        protected override void CreateReader(ExternalParametersReaderInfo readerInfo)
        {
            if (readerInfo == null)
            {
                throw new ArgumentNullException("readerInfo");
            }
            
            // Each call copies the current settings onto a fresh reader, so changing the settable
            // properties later affects only readers created after the change.
            DelimitedTextFileParametersReader delimReader = new DelimitedTextFileParametersReader()
                {
                    File = File,
                    HeaderSize = HeaderSize,
                    TrailerSize = TrailerSize,
                    ExpandCombinatorials = ExpandCombinatorials,
                };
            readerInfo.Reader = delimReader;
        }
    }
}
