// Stand-in for Xamarin.Forms' Command and Command<T>: ICommand implementations that run their delegates.
using System;
using System.Windows.Input;

namespace Xamarin.Forms
{
	public class Command : ICommand
	{
		readonly Action<object> _execute;
		readonly Func<object, bool> _canExecute;

		public Command(Action<object> execute)
		{
			_execute = execute ?? throw new ArgumentNullException(nameof(execute));
		}

		public Command(Action execute) : this(o => execute())
		{
			if (execute == null)
				throw new ArgumentNullException(nameof(execute));
		}

		/// <summary>
		/// This constructor, and the Action/Func&lt;bool&gt; one below, accept a null canExecute
		/// and treat the command as always executable; Xamarin.Forms throws ArgumentNullException
		/// for it.
		/// </summary>
		public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute)
		{
			_canExecute = canExecute;
		}

		public Command(Action execute, Func<bool> canExecute) : this(execute)
		{
			if (canExecute != null)
				_canExecute = o => canExecute();
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

		public void Execute(object parameter) => _execute(parameter);
	}

	public sealed class Command<T> : Command
	{
		public Command(Action<T> execute) : base(o => execute((T)o))
		{
		}

		public Command(Action<T> execute, Func<T, bool> canExecute) : base(o => execute((T)o), o => canExecute((T)o))
		{
		}
	}
}
