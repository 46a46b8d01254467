/*
 * Base classes for WPF view models. BindableBase raises PropertyChanged when a setter stores a new
 * value, ViewModelBase adds a Close event that a view handles to close with a dialog result, and
 * RelayCommand wraps delegates as an ICommand for bindings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace FenveLia.Wpf.Extensions.Base
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name when the argument
        /// is left out.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // An equal value returns false without raising the event, so bindings do not refresh
            // and the caller can tell whether anything changed.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A view model whose view closes when it raises Close, with the dialog result to give.
    /// </summary>
    public abstract class ViewModelBase : BindableBase
    {
        public event Action<bool> Close;

        protected void RaiseClose(bool dialogResult)
        {
            // If no view is subscribed, the request to close is dropped.
            Close?.Invoke(dialogResult);
        }

        public virtual void ViewLoaded()
        {
        }
    }

    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// A command built without a canExecute delegate is always enabled.
        /// </summary>
        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => _execute(parameter);

        /// <summary>
        /// WPF asks CanExecute again only after this event is raised, so call it whenever the
        /// condition behind canExecute changes.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
