// Stand-in for MvvmCross 4 commands: IMvxCommand, MvxCommand, MvxCommand<T> (always executable; no canExecute is ever passed).
using System;
using System.Windows.Input;

namespace MvvmCross.Core.ViewModels
{
	public interface IMvxCommand : ICommand
	{
		void Execute();
	}

	public abstract class MvxCommandBase : IMvxCommand
	{
		// Never raised: a command is always executable.
		public event EventHandler CanExecuteChanged { add { } remove { } }

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute()
		{
			Execute(null);
		}

		public abstract void Execute(object parameter);
	}

	public class MvxCommand : MvxCommandBase
	{
		private readonly Action _execute;

		public MvxCommand(Action execute)
		{
			_execute = execute;
		}

		public override void Execute(object parameter)
		{
			_execute();
		}
	}

	public class MvxCommand<T> : MvxCommandBase
	{
		private readonly Action<T> _execute;

		public MvxCommand(Action<T> execute)
		{
			_execute = execute;
		}

		// A null parameter gives default(T), so value types work with Execute(null).
		public override void Execute(object parameter)
		{
			_execute(parameter == null ? default(T) : (T)parameter);
		}
	}
}
