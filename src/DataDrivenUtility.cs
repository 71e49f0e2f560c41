using System.CodeDom.Compiler;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.ExternalData;
using Microsoft.Test.DataDriven.ResultsManagement;

namespace Microsoft.Test.DataDriven 
{
}
