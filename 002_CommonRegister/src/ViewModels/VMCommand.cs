/*
 * Wraps a delegate as a WPF ICommand, with an optional predicate deciding whether it may run.
 * Execute calls the action only when it is set and CanExecute allows it, and change notifications
 * are forwarded to CommandManager.RequerySuggested only when a predicate exists.
 */
using System;
using System.Windows.Input;

namespace CommonRegister.ViewModels
{
    class VMCommand : ICommand
    {
        private Func<object, bool> _canExecute;
        private Action<object> _execute;

        /// <summary>
        /// No predicate means CanExecute always returns true.
        /// </summary>
        public VMCommand(Action<object> execute) : this(execute, null) { }

        public VMCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            if (_canExecute == null)
                return true;
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            if (_execute != null && CanExecute(parameter))
                _execute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers are attached only when a predicate exists; without one the command's state
            // never changes, so subscribers are ignored.
            add
            {
                if (_canExecute != null)
                    CommandManager.RequerySuggested += value;
            }
            remove
            {
                if (_canExecute != null)
                    CommandManager.RequerySuggested -= value;
            }
        }
    }
}
