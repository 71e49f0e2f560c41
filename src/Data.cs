using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Test.MaDLybZ;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.Test.DataDriven;
using Microsoft.Test.DataDriven.ExternalData;
using Microsoft.Test.DataDriven.ResultsManagement;
using Microsoft.Test.DataDriven.Processing;
using Microsoft.Test.DataDriven.Processing.Processors;

namespace Microsoft.Test.DataDriven
{
    /// <summary>
    /// Non-typed selectable data that can be randomly selected using a seed.
    /// </summary>
    public interface ISelectableData
    {
        /// <summary>
        /// The seed used for the random selection of data.
        /// </summary>
        Seed Seed
        {
            get;
            set;
        }

        /// <summary>
        /// Return an object, selecting a random element of data if necessary.
        /// </summary>
        /// <returns></returns>
        object NextObject();
    }

    /// <summary>
    /// Selectable data is a collection that can be randomly selected for different items.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface ISelectableData<T> : ISelectableData
    {
        /// <summary>
        /// Select a random piece of data the underlying collection that 
        /// implements the ISelectableData interface.
        /// </summary>
        /// <returns></returns>
        T SelectData();
    }
    
    /// <summary>
    /// A selectable data object that selects from a list.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class SelectableList<T> : ISelectableData<T>
    {
        /// <summary>
        /// Create a SelectableList collection that wraps an IList collection.
        /// </summary>
        /// <param name="data">A collection that can be provide an O(1) count and indexed access.</param>
        /// <param name="seed">A seed provider for the random number generator.</param>
        public SelectableList(IList<T> data, Seed seed)
        {
            // The list is kept by reference, so later changes to it are seen by SelectData; an
            // empty list is not rejected here.
            if (data == null)
                throw new ArgumentNullException("data");

            if (seed == null)
                throw new ArgumentNullException("seed");

            // The seed is shared with the caller, so every draw advances the caller's random
            // sequence as well.
            Seed = seed;
            Data = data;
        }

        /// <summary>
        /// The list of collection to select random data from.
        /// </summary>
        public IList<T> Data
        {
            get;
            private set;
        }

        /// <summary>
        /// Seed provider for the random number generator.
        /// </summary>
        public Seed Seed
        {
            get;
            set;
        }

        /// <summary>
        /// Explicit implementation so the untyped path returns the same element SelectData would
        /// pick.
        /// </summary>
        object ISelectableData.NextObject()
        {
            return SelectData();
        }

        /// <summary>
        /// Select random data from the collection.
        /// </summary>
        /// <returns></returns>
        public T SelectData()
        {
            // The upper bound passed is Count - 1, so with a list of 4 the call is Next(0, 3);
            // whether index 3 can be chosen depends on how Seed.Next treats its upper bound.
            return Data[Seed.Next(0, Data.Count - 1)];
        }
    }
    
    /// <summary>
    /// A wrapper class that enforces static typing on an underlying ISelectable non-typed data collection.
    /// </summary>
    /// <typeparam name="T">The type to use</typeparam>
    public sealed class TypedSelectableData<T> : ISelectableData<T>
    {
        ISelectableData nonTypedData;

        /// <summary>
        /// Create a new collection that takes and ISelectableData type and returns a typed
        /// wrapper around it.
        /// </summary>
        /// <param name="nonTypedData"></param>
        public TypedSelectableData(ISelectableData nonTypedData)
        {
            // Every call is forwarded, so the wrapper holds no seed or data of its own.
            if (nonTypedData == null)
                throw new ArgumentNullException("nonTypedData");

            this.nonTypedData = nonTypedData;
        }

        /// <summary>
        /// The underlying seed for the random selection of data.
        /// </summary>
        public Seed Seed
        {
            get
            {
                // Reading or writing the seed here changes the wrapped collection's seed directly.
                return nonTypedData.Seed;
            }
            set
            {
                nonTypedData.Seed = value;
            }
        }

        /// <summary>
        /// Return an object, selecting a random element of data if necessary.
        /// </summary>
        /// <returns></returns>
        public object NextObject()
        {
            return nonTypedData.NextObject();
        }

        /// <summary>
        /// Select and return a random piece of data.
        /// </summary>
        /// <returns></returns>
        public T SelectData()
        {
            // The cast throws InvalidCastException when the untyped source yields an object that
            // is not a T, and NullReferenceException when it yields null for a value type T.
            return (T)nonTypedData.NextObject();
        }
    }

    /// <summary>
    /// Provides a wrapper around a FactorySet that allows random selection of data for a
    /// single test variation.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SelectableFactorySet<T> : ISelectableData<T>
    {
        // Internal data
        FactorySet<T> factorySet;

        /// <summary>
        /// Creates a factory set wrapper for SelectableData
        /// </summary>
        public SelectableFactorySet(FactorySet<T> factorySet)
        {
            // The factory set owns its seed, so this wrapper can only expose it.
            if (factorySet == null)
                throw new ArgumentNullException("factorySet");

            this.factorySet = factorySet;
        }

        /// <summary>
        /// The seed to use when randomly selecting data for the next variation.
        /// </summary>
        public Seed Seed
        {
            get
            {
                return factorySet.Seed;
            }
            set
            {
                // Setting the seed always throws, so callers that reassign seeds through
                // ISelectableData must not be handed this type.
                throw new NotSupportedException(ErrorMessages.FactorySetDoesNotSupportSettingSeed);
            }
        }

        /// <summary>
        /// Return the next random piece of data in the factory set.
        /// </summary>
        /// <returns></returns>
        public object NextObject()
        {
            // Both NextObject and SelectData call Produce, so each call creates a new object
            // rather than picking from a fixed pool.
            return factorySet.Produce();
        }

        /// <summary>
        /// Return a piece of random data.
        /// </summary>
        /// <returns></returns>
        public T SelectData()
        {
            return factorySet.Produce();
        }
    }
}
