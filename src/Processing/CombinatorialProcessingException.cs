namespace Microsoft.Test.DataDriven.Processing
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The CombinatorialProcessingException is triggered by DataDriven in case of
    /// binding or invocation problems during the execution of the code under test.
    /// The exceptions triggered by the binding and invocation may be hidden in
    /// several layers exception wrapping. The CombinatorialProcessingException
    /// hides all this complexity and reveals only the inner exceptions thrown by
    /// the code under test.
    /// </summary>
    [System.Serializable]
    public class CombinatorialProcessingException : Exception
    {
        /// <summary>
        /// Initializes an instance of the CombinatorialProcessingException class.
        /// </summary>
        public CombinatorialProcessingException()
            : this(ErrorMessages.UnknownProcessingException)
        {
        }

        /// <summary>
        /// Initializes an instance of the CombinatorialProcessingException class.
        /// </summary>
        /// <param name="error">The error details.</param>
        public CombinatorialProcessingException(string error)
            : this(error, null)
        {
        }

        /// <summary>
        /// Initializes an instance of the CombinatorialProcessingException class.
        /// </summary>
        /// <param name="error">The error details.</param>
        /// <param name="inner">The inner exception.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors", Justification = "Unneeded, multiple levels.")]
        public CombinatorialProcessingException(string error, Exception inner)
            : base(error, inner)
        {
        }

        /// <summary>
        /// Initializes an instance of the CombinatorialProcessingException class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The streaming context.</param>
        protected CombinatorialProcessingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
