/*
 * Produces N-wise combinations of the expanded parameter values, enumerating them with an
 * NWiseEnumerator at the collection's order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.MaDLybZ;
namespace Microsoft.Test.DataDriven
{
	public class NWiseCombinationCollection : CombinationCollection
	{
		public NWiseCombinationCollection(Seed seed, int orderN, IList<ExpandedValueCollection> expandedValues, DataTable testSchema, IList<Delegate> constraints)
			: base(seed, orderN, expandedValues, testSchema, constraints)
		{
			// The order cannot exceed the parameter count, so three parameters with an order of
			// four throws. The processor engine clamps the order to the parameter count before
			// constructing the collection.
			if(orderN > ExpandedValuesList.Count)
				throw new ArgumentException("A valid NWiseCombination must have an order <= the number of parameters");
		}
		//------------------------------------------------------------------
		public IDictionary<string, int> CoveredTuples
		{
			get
			{
				IDictionary<string, int> coveredTuples;
				// Each read runs a fresh enumerator to the end and returns its covered-tuple
				// dictionary, so every access re-enumerates the whole collection.
				using(NWiseEnumerator enumerator = new NWiseEnumerator(this, OrderN))
				{
					enumerator.Reset();
					while(enumerator.MoveNext())
					{ }
					coveredTuples = enumerator.CoveredTuples;
				}
				return coveredTuples;
			}
		}
		//------------------------------------------------------------------
		public override IEnumerator<DataRow> GetEnumerator()
		{
			return new NWiseEnumerator(this, OrderN);
		}
	}
}
