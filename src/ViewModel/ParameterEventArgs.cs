using System.Diagnostics.CodeAnalysis;
using System;

namespace JalsaNor.ViewModel
{
    /// <summary>
    /// /Parameter event arguments
    /// </summary>
    public class ParameterEventArgs : EventArgs
    {
        /// <summary>
        /// The array is stored as given, not copied, so changes by the caller show through
        /// Parameters; it may be null.
        /// </summary>
        private readonly object[] parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterEventArgs"/> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "PostSharp handle interception and ensures function won't be called without object being instantiated.")]
        public ParameterEventArgs(object[] parameters)
        {
            this.parameters = parameters;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public object[] Parameters
        {
            get { return this.parameters; }
        }
    }
}
