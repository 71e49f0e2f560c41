// Stand-in for the validation library Microsoft.Test.Validation (not served by any registry): a
// per-thread stack of named validation contexts, each validated when it is checked or popped. Rules
// and their results belong to that library; nothing in this product records any, so a context
// here holds no results.
using System;
using System.Collections.Generic;

namespace Microsoft.Test.Validation
{
    /// <summary>A named scope in which validation results are gathered.</summary>
    public sealed class ValidationContext
    {
        internal ValidationContext(string name)
        {
            Name = name;
        }

        /// <summary>Gets the name the context was pushed with.</summary>
        public string Name { get; private set; }
    }

    /// <summary>Controls what a validation does on failure.</summary>
    public class ValidationOptions
    {
        /// <summary>Gets or sets a value indicating whether a failure throws <see cref="ValidationException"/>.</summary>
        public bool ThrowOnFailure { get; set; }

        /// <summary>Gets or sets a value indicating whether a context without results fails.</summary>
        public bool ThrowIfNoResults { get; set; }

        /// <summary>Gets or sets a value indicating whether exceptions raised by validators count as failures.</summary>
        public bool TreatExceptionsAsFailures { get; set; }

        /// <summary>Copies the options.</summary>
        public ValidationOptions Copy()
        {
            return (ValidationOptions)MemberwiseClone();
        }
    }

    /// <summary>Thrown when a validation fails under <see cref="ValidationOptions.ThrowOnFailure"/>.</summary>
    [Serializable]
    public class ValidationException : Exception
    {
        /// <summary>Initializes the exception with its message.</summary>
        public ValidationException(string message)
            : base(message)
        {
        }
    }

    /// <summary>Holds each thread's stack of validation contexts.</summary>
    public sealed class ValidationEngine
    {
        private static readonly ValidationEngine instance = new ValidationEngine();

        [ThreadStatic]
        private static Stack<ValidationContext> contexts;

        /// <summary>Gets the engine.</summary>
        public static ValidationEngine Instance
        {
            get { return instance; }
        }

        /// <summary>Gets the innermost context of this thread, or null.</summary>
        public ValidationContext CurrentContext
        {
            get { return Contexts.Count > 0 ? Contexts.Peek() : null; }
        }

        private static Stack<ValidationContext> Contexts
        {
            get { return contexts ?? (contexts = new Stack<ValidationContext>()); }
        }

        /// <summary>Pushes a new context on this thread's stack.</summary>
        public void PushContext(string name)
        {
            Contexts.Push(new ValidationContext(name));
        }

        /// <summary>Pops this thread's innermost context.</summary>
        public ValidationContext PopContext()
        {
            if (Contexts.Count == 0)
            {
                throw new InvalidOperationException("There is no validation context to pop.");
            }

            return Contexts.Pop();
        }

        /// <summary>Validates the current context.</summary>
        /// <returns><b>true</b> when the context passed.</returns>
        public bool Validate(ValidationOptions options)
        {
            return Validate(CurrentContext, options);
        }

        /// <summary>Pops contexts down to and including <paramref name="context"/>, validating it.</summary>
        public bool PopAndValidatePastContext(ValidationContext context, ValidationOptions options)
        {
            if (context == null || !Contexts.Contains(context))
            {
                throw new InvalidOperationException("The validation context is not on this thread's stack.");
            }

            while (PopContext() != context)
            {
            }

            return Validate(context, options);
        }

        private static bool Validate(ValidationContext context, ValidationOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // No context holds results, so a context fails only when having none is a failure.
            bool passed = !options.ThrowIfNoResults;
            if (!passed && options.ThrowOnFailure)
            {
                throw new ValidationException(string.Format(
                    "The validation context \"{0}\" has no results.", context != null ? context.Name : null));
            }

            return passed;
        }
    }
}
