namespace Microsoft.Test.DataDriven
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Microsoft.Test.Extensions;

    /// <summary>
    /// Represents a compound parameter of another parameter.  This instance strives to behave basic type
    /// </summary>
    public class CompoundParameterData : ParameterData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CompoundParameterData"/> class.
        /// </summary>
        /// <param name="root">The parent ParameterData to wrap</param>
        public CompoundParameterData(ParameterData root)
            : base(root != null ? root.ParameterType : null)
        {
            // The base call passes null for a null root so the base constructor throws before this
            // check is reached.
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }

            this.ParameterList = new List<ParameterData>(new ParameterData[] { root });
            this.Root = root;
            // The compound takes its type and name from the root; later parts do not change them.
            this.Name = root.Name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompoundParameterData"/> class.
        /// </summary>
        /// <param name="root">The parent ParameterData</param>
        /// <param name="additionalParameters">Additional parameter data wrapped into one instance</param>
        public CompoundParameterData(ParameterData root, params ParameterData[] additionalParameters)
            : this(root)
        {
            if (additionalParameters == null)
            {
                throw new ArgumentNullException("additionalParameters");
            }

            if (additionalParameters.Contains(null))
            {
                throw new ArgumentException(ErrorMessages.AttemptedToCreateCompoundParameterDataWithNullReference, "additionalParameters");
            }

            this.ParameterList.AddRange(additionalParameters);
        }

        /// <summary>
        /// Gets the list of parameter data underlying this compound
        /// </summary>
        public IList<ParameterData> ParameterList { get; private set; }

        /// <summary>
        /// Gets the root parameter data for this compound
        /// </summary>
        public ParameterData Root { get; private set; }

        /// <summary>
        /// Adds a parameter data to this compound
        /// </summary>
        /// <param name="toAdd">data to add</param>
        public void Add(ParameterData toAdd)
        {
            if (toAdd == null)
            {
                throw new ArgumentNullException("toAdd");
            }

            CompoundParameterData toAddCompound = toAdd as CompoundParameterData;
            if (toAddCompound != null)
            {
                // A compound being added is unpacked into its parts, keeping the list one level
                // deep.
                this.ParameterList.AddRange(toAddCompound.ParameterList);
            }
            else
            {
                this.ParameterList.Add(toAdd);
            }
        }

        /// <summary>
        /// See <see cref="ParameterData.AddAllValuesSet"/> for more information
        /// </summary>
        /// <param name="data">2D collection of value/value sets</param>
        public override void AddAllValuesSet(IEnumerable data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // New values only ever go to the root; the other parts are never written through the
            // compound.
            this.Root.AddAllValuesSet(data);
        }

        /// <summary>
        /// Adds selectable data
        /// </summary>
        /// <param name="data">ISelectableData instance to add</param>
        public override void AddSelectableData(ISelectableData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            
            this.Root.AddSelectableData(data);
        }

        /// <summary>
        /// Sums up the count of all the underlying parameters and returns the value
        /// </summary>
        /// <returns>the sum</returns>
        public override long CalculateExpandedValueCount()
        {
            // The count is the sum over parts, e.g. parts with 3 and 4 values give 7, since their
            // values are concatenated.
            return this.ParameterList.Sum(parameterData => parameterData.CalculateExpandedValueCount());
        }

        /// <summary>
        /// See <see cref="ParameterData.ExpandValues"/> for more information
        /// </summary>
        /// <returns>Collection of ExpandedValues</returns>
        public override ExpandedValueCollection ExpandValues()
        {
            ExpandedValueCollection toRet = new ExpandedValueCollection();
            // Values keep part order: all of the root's values first, then each added part's
            // values in turn.
            this.ParameterList.ForEach(data => toRet.AddRange(data.ExpandValues()));

            return toRet;
        }
    }
}
