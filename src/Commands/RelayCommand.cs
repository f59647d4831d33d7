using System;
using System.Windows.Input;

namespace Commands
{
    /// <summary>
    /// Command that runs the action it was built with; it can always execute.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// The action run by <see cref="Execute"/>.
        /// </summary>
        private readonly Action<object> execute;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">The action to run, given the command parameter.</param>
        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// Never raised, since the command can always execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}
