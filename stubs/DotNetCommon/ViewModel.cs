/*
 * Stand-in for the shared DotNetCommon library's MVVM helpers: property change notification, the
 * base main window view model, commands, named list items and view/model pairs.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using DotNetCommon.ViewModel.Wizards.Base;

namespace DotNetCommon.ViewModel.Base
{
    public abstract class NotifyPropertyChangedObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class BaseMainWindowVM : NotifyPropertyChangedObject
    {
        private UserControl _currentContent;

        public DTWizardHostBase WizardHost { get; protected set; }

        /// <summary>
        /// The page shown while the wizard panel is hidden.
        /// </summary>
        public UserControl CurrentContent
        {
            get { return _currentContent; }
            set
            {
                if (_currentContent == value)
                {
                    return;
                }
                _currentContent = value;
                OnPropertyChanged("CurrentContent");
            }
        }

        public void HideWizard(bool fireWizardChanged)
        {
            WizardHost.IsHideWizardPanel = true;
            if (fireWizardChanged)
            {
                EventAggregator.FireWizardChanged(null);
            }
        }
    }
}

namespace DotNetCommon.ViewModel
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }

    /// <summary>
    /// A value shown in a list under its name.
    /// </summary>
    public class ViewModelItem<T>
    {
        private readonly string _name;

        public ViewModelItem(string name, T value)
        {
            _name = name;
            Value = value;
        }

        public T Value { get; }

        public override string ToString()
        {
            return _name;
        }
    }
}

namespace DotNetCommon.View
{
    public class ViewModelPair<TView, TModel>
    {
        public ViewModelPair(TView view, TModel model)
        {
            View = view;
            Model = model;
        }

        public TView View { get; }
        public TModel Model { get; }
    }
}
