// Replacement for the Prism.Maui package: DelegateCommand and DelegateCommand<T>, commands from
// delegates that buttons, lists and code-behind execute.
using System.Windows.Input;

namespace Prism.Commands;

public class DelegateCommand : ICommand
{
    private readonly Action execute;
    private readonly Func<bool> canExecute;

    public DelegateCommand(Action execute, Func<bool> canExecute = null)
    {
        this.execute = execute;
        this.canExecute = canExecute;
    }

    /// <summary>
    /// This event is never raised, and the stub has no RaiseCanExecuteChanged, unlike Prism's
    /// DelegateCommand, so a bound control never asks CanExecute again.
    /// </summary>
    public event EventHandler CanExecuteChanged;

    public bool CanExecute() => canExecute?.Invoke() ?? true;

    public void Execute() => execute();

    bool ICommand.CanExecute(object parameter) => CanExecute();

    void ICommand.Execute(object parameter) => Execute();
}

public class DelegateCommand<T> : ICommand
{
    private readonly Action<T> execute;
    private readonly Func<T, bool> canExecute;

    public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
    {
        this.execute = execute;
        this.canExecute = canExecute;
    }

    public event EventHandler CanExecuteChanged;

    public bool CanExecute(T parameter) => canExecute?.Invoke(parameter) ?? true;

    public void Execute(T parameter) => execute(parameter);

    bool ICommand.CanExecute(object parameter) => CanExecute((T)parameter);

    void ICommand.Execute(object parameter) => Execute((T)parameter);
}
