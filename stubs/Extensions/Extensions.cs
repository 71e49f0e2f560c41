// Stand-in for the collection helpers of Microsoft.Test.Extensions (not served by any registry).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Microsoft.Test.Extensions
{
    /// <summary>Collection and reflection helpers.</summary>
    public static class CollectionExtensions
    {
        /// <summary>Adds every item of <paramref name="items"/> to <paramref name="collection"/>;
        /// a dictionary takes the pairs of another dictionary this way.</summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            foreach (T item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>Gets the full path of the assembly's file.</summary>
        public static string GetPath(this Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            return Path.GetFullPath(new Uri(assembly.CodeBase).LocalPath);
        }
    }
}
