/*
 * Steps through N-wise combinations. An NWiseHelper advances the value choices, and the enumerator
 * rebuilds the current row from them and checks it against the constraints. The tuple combinations
 * of each accepted row are recorded in CoveredTuples.
 */
using System.Collections.Generic;
namespace Microsoft.Test.DataDriven
{
	public class NWiseEnumerator : CombinatorialEnumerator
	{
		/// <summary>
		/// Number of re-randomized attempts made to get a rejected row to pass before it is
		/// skipped.
		/// </summary>
		public const int MaxTries = 10;

		private NWiseHelper nWiseHelper;
		private bool justReset = true;
		//------------------------------------------------------------------
		public NWiseEnumerator(NWiseCombinationCollection combinationCollection, int orderN)
			: base(combinationCollection)
		{
			CoveredTuples = new Dictionary<string, int>();
			// The helper is given the same CoveredTuples dictionary, so tuples it records show
			// through this enumerator.
			nWiseHelper = new NWiseHelper(CollectionSource.Seed, orderN, CollectionSource.ExpandedValuesList, CoveredTuples);
		}
		//------------------------------------------------------------------
		public IDictionary<string, int> CoveredTuples { get; private set; }
		//------------------------------------------------------------------
		public override bool MoveNext()
		{
			bool thereIsAnotherTupleCombination;
			// The first call after a reset uses the helper's starting combination without
			// advancing it.
			if(justReset)
			{
				justReset = false;
				RefreshCurrent();
				if(ValidateCurrentCombination())
					return true;
			}
			else
			{
				thereIsAnotherTupleCombination = nWiseHelper.MoveNext();
				if(thereIsAnotherTupleCombination)
				{
					RefreshCurrent();
					if(ValidateCurrentCombination())
						return true;
				}
				else
				{
					return false;
				}
			}
			// A rejected combination is skipped by calling MoveNext again, which advances the
			// helper. Enumeration ends only when the helper has no further combination.
			return MoveNext();
		}
		//------------------------------------------------------------------
		private void RefreshCurrent()
		{
			BuildCurrent();
			BuildCurrent();
		}
		//------------------------------------------------------------------
		public override void Reset()
		{
			base.Reset();
			justReset = true;
			nWiseHelper.Reset();
		}
		//------------------------------------------------------------------
		public bool ValidateCurrentCombination()
		{
			if(IsValidCombination(Current))
			{
				nWiseHelper.AddCoveredTupleCombinations();
				return true;
			}
			// Up to MaxTries (10) times, the helper randomizes its other values and the row is
			// rebuilt and retested.
			for(int i = 0; i < MaxTries; i++)
			{
				nWiseHelper.RandomizeOtherValues();
				BuildCurrent();
				if(IsValidCombination(Current))
				{
					nWiseHelper.AddCoveredTupleCombinations();
					return true;
				}
			}
			return false;
		}
	}
}
