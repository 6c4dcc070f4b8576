using System;
using System.Windows.Input;

namespace JalraRel.Base
{
    /// <summary>
    /// A command that can always run, and runs the action it is made from.
    /// </summary>
    public class ReplyCommand : ICommand
    {
        readonly Action<object> execute;

        public ReplyCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
