using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.Processing.Processors;

namespace Microsoft.Test.DataDriven.ResultsManagement
{
}
