namespace Microsoft.Test.DataDriven
{
    /// <summary>
    /// Stores a name/argument pair to be used as a method argument by reflection.
    /// </summary>
    public class NamedArgument
    {
        /// <summary>
        /// Initializes a new instance of the NamedArgument class.
        /// </summary>
        /// <param name="name">The name of the argument.</param>
        /// <param name="argument">The argument.</param>
        public NamedArgument(string name, object argument)
        {
            this.Name = name;
            // Argument is a plain object, so a value type stored here is boxed.
            this.Argument = argument;
        }

        /// <summary>
        /// Gets or sets the argument.
        /// </summary>
        public object Argument
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the argument name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
    }
}
