using System;
using System.Windows.Input;

namespace SpotLibApp.Common
{
    /// <summary>
    /// A command that calls a view model method, for binding buttons to it
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="execute">method called when the command executes</param>
        public RelayCommand(Action execute)
            : base(parameter => execute())
        {
        }
    }

    /// <summary>
    /// A command that calls a view model method with the command parameter
    /// </summary>
    /// <typeparam name="T">type of the command parameter</typeparam>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="execute">method called with the parameter when the command executes</param>
        public RelayCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// The command can always execute, so this is never raised
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            this.execute((T)parameter);
        }
    }
}
