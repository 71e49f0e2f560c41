using Microsoft.Test.MaDLybZ;

namespace Microsoft.Test.DataDriven.Processing
{
    /// <summary>
    /// A delegate method that returns the seed to use when producing random objects.
    /// </summary>
    /// <returns>The seed to use in the random number generation.</returns>
    public delegate Seed SeedGenerator();
}
