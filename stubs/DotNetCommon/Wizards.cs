/*
 * Stand-in for the shared DotNetCommon library's wizards: the host, the wizard base, the source
 * and progress pages with their plain views, and the data disc and image wizards. The progress
 * page runs the operation through the disc engine stand-in (DaemonEngine).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using DotNetCommon.Utils;
using DotNetCommon.View;
using DotNetCommon.ViewModel.Base;
using DotNetCommon.ViewModel.Wizards.Base;
using DotNetCommon.ViewModel.Wizards.Pages;
using DotNetCommon.ViewModel.Wizards.Pages.Base;

namespace DotNetCommon.ViewModel.Wizards.Base
{
    /// <summary>
    /// A wizard's value is its slot in the host's wizard list.
    /// </summary>
    public enum ProjectType
    {
        Unknown = -1,
        BurnImageDisc = 0,
        EraseDisc = 1,
        BurnDataDisc = 6
    }

    public abstract class DTWizardHostBase : NotifyPropertyChangedObject
    {
        protected List<DTWizardBase> _wizards;
        protected ProgressPageVM eraseProgressPageVM;
        private DTWizardBase _currentWizard;
        private bool _isHideWizardPanel = true;
        private bool _isEraseInProgress;

        /// <summary>
        /// Notifies on every set, and again on every page change, so that the main window's
        /// highlight toggles and computed properties are always read again.
        /// </summary>
        public DTWizardBase CurrentWizard
        {
            get { return _currentWizard; }
            private set
            {
                _currentWizard = value;
                OnPropertyChanged("CurrentWizard");
            }
        }

        /// <summary>
        /// True while the Pro page is shown instead of the wizard; notifies on every set.
        /// </summary>
        public bool IsHideWizardPanel
        {
            get { return _isHideWizardPanel; }
            set
            {
                _isHideWizardPanel = value;
                OnPropertyChanged("IsHideWizardPanel");
            }
        }

        public bool IsEraseInProgress
        {
            get { return _isEraseInProgress; }
            set
            {
                if (_isEraseInProgress == value)
                {
                    return;
                }
                _isEraseInProgress = value;
                OnPropertyChanged("IsEraseInProgress");
            }
        }

        protected virtual void CreateWizards()
        {
            _wizards = new List<DTWizardBase>();
        }

        /// <summary>
        /// Shows the wizard of the given type; a type with no wizard changes nothing.
        /// </summary>
        public void ActivateExistingWizard(ProjectType type)
        {
            if (_wizards == null)
            {
                CreateWizards();
            }
            var wizard = _wizards.ElementAtOrDefault((int)type);
            if (wizard == null)
            {
                return;
            }
            CurrentWizard = wizard;
            IsHideWizardPanel = false;
            EventAggregator.FireWizardChanged(wizard);
        }

        internal void OnCurrentPageChanged()
        {
            OnPropertyChanged("CurrentWizard");
        }
    }

    public abstract class DTWizardBase
    {
        private readonly DTWizardHostBase _host;
        private readonly ViewModelPair<UserControl, DTWizardPageBaseVM> _firstPage;

        protected DTWizardBase(DTWizardHostBase host, ProjectType wizardType, SourceFilesPageVM firstPageVM)
        {
            _host = host;
            WizardType = wizardType;
            _firstPage = new ViewModelPair<UserControl, DTWizardPageBaseVM>(firstPageVM.CreateView(), firstPageVM);
            CurrentPage = _firstPage;
            var progressPageVM = new ProgressPageVM();
            ProgressPage = new ViewModelPair<UserControl, DTWizardPageBaseVM>(progressPageVM.CreateView(), progressPageVM);
        }

        public ProjectType WizardType { get; }
        public ViewModelPair<UserControl, DTWizardPageBaseVM> CurrentPage { get; private set; }
        public ViewModelPair<UserControl, DTWizardPageBaseVM> ProgressPage { get; }

        public ProgressPageVM ProgressPageVM
        {
            get { return (ProgressPageVM)ProgressPage.Model; }
        }

        /// <summary>
        /// Makes the page current; the progress page also starts the operation, and the first
        /// page comes back with its result when the operation has finished.
        /// </summary>
        public void OnShowPage(ViewModelPair<UserControl, DTWizardPageBaseVM> page)
        {
            CurrentPage = page;
            if (page == ProgressPage)
            {
                var sourcePageVM = (SourceFilesPageVM)_firstPage.Model;
                ProgressPageVM.Run(WizardType, sourcePageVM.Files, result =>
                {
                    sourcePageVM.ShowResult(result);
                    OnShowPage(_firstPage);
                });
            }
            _host.OnCurrentPageChanged();
        }
    }
}

namespace DotNetCommon.ViewModel.Wizards.Pages.Base
{
    public abstract class DTWizardPageBaseVM : NotifyPropertyChangedObject
    {
        public bool NextIsEnabled { get; protected set; }

        /// <summary>
        /// True when the page's input is valid and the wizard should run.
        /// </summary>
        public virtual bool MoveNextPageCommandExecute()
        {
            return false;
        }

        internal static UserControl CreateView(object dataContext, params FrameworkElement[] children)
        {
            var panel = new StackPanel { Margin = new Thickness(10) };
            foreach (var child in children)
            {
                panel.Children.Add(child);
            }
            return new UserControl { DataContext = dataContext, Content = panel };
        }

        internal static T Bind<T>(T element, DependencyProperty property, string path, BindingMode mode) where T : FrameworkElement
        {
            element.SetBinding(property, new Binding(path) { Mode = mode, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            return element;
        }
    }
}

namespace DotNetCommon.ViewModel.Wizards.Pages
{
    /// <summary>
    /// Takes the files to burn, one path a line, or the single image file.
    /// </summary>
    public class SourceFilesPageVM : DTWizardPageBaseVM
    {
        private readonly string _prompt;
        private readonly bool _multipleFiles;
        private string _message;

        public SourceFilesPageVM(string prompt, bool multipleFiles)
        {
            _prompt = prompt;
            _multipleFiles = multipleFiles;
            NextIsEnabled = true;
        }

        public string Paths { get; set; }

        public string Message
        {
            get { return _message; }
            private set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        internal IList<string> Files { get; private set; }

        public override bool MoveNextPageCommandExecute()
        {
            var files = (Paths ?? "").Split('\r', '\n').Select(path => path.Trim()).Where(path => path.Length > 0).ToList();
            var missing = files.FirstOrDefault(file => !File.Exists(file));
            if (files.Count == 0)
            {
                Message = "Enter a file path.";
                return false;
            }
            if (missing != null)
            {
                Message = "File not found: " + missing;
                return false;
            }
            Message = "";
            Files = files;
            return true;
        }

        internal void ShowResult(int result)
        {
            Message = result == 0 ? "Done." : "A file could not be read (error " + result + ").";
        }

        internal UserControl CreateView()
        {
            var pathsBox = new TextBox { AcceptsReturn = _multipleFiles, MinHeight = _multipleFiles ? 120 : 0 };
            return CreateView(this,
                new TextBlock { Text = _prompt },
                Bind(pathsBox, TextBox.TextProperty, "Paths", BindingMode.TwoWay),
                Bind(new TextBlock { Foreground = Brushes.Red }, TextBlock.TextProperty, "Message", BindingMode.OneWay));
        }
    }

    public class ProgressPageVM : DTWizardPageBaseVM
    {
        private bool _isOperationInProgress;
        private string _progressText;
        private int _currentProgressPos;

        public bool IsOperationInProgress
        {
            get { return _isOperationInProgress; }
            set
            {
                if (_isOperationInProgress == value)
                {
                    return;
                }
                _isOperationInProgress = value;
                OnPropertyChanged("IsOperationInProgress");
            }
        }

        public string ProgressText
        {
            get { return _progressText; }
            set
            {
                if (_progressText == value)
                {
                    return;
                }
                _progressText = value;
                OnPropertyChanged("ProgressText");
            }
        }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        public int CurrentProgressPos
        {
            get { return _currentProgressPos; }
            set
            {
                if (_currentProgressPos == value)
                {
                    return;
                }
                _currentProgressPos = value;
                OnPropertyChanged("CurrentProgressPos");
            }
        }

        /// <summary>
        /// Burns the files on a worker thread; the finished event and the callback run on the
        /// application's dispatcher.
        /// </summary>
        internal void Run(ProjectType wizardType, IList<string> files, Action<int> finished)
        {
            CurrentProgressPos = 0;
            ProgressText = "Burning";
            IsOperationInProgress = true;
            EventAggregator.FireWizardOperationStarted();
            new Thread(() =>
            {
                int result = EngineHelper.DaemonEngine.Burn(files, percent => CurrentProgressPos = percent);
                ThreadHelper.ExecuteInMainDispatcher(() =>
                {
                    IsOperationInProgress = false;
                    EventAggregator.FireWizardOperationFinished(wizardType, false, result);
                    finished(result);
                }, false);
            }) { IsBackground = true }.Start();
        }

        internal UserControl CreateView()
        {
            return CreateView(this,
                Bind(new TextBlock(), TextBlock.TextProperty, "ProgressText", BindingMode.OneWay),
                Bind(new ProgressBar { Height = 20 }, ProgressBar.ValueProperty, "CurrentProgressPos", BindingMode.OneWay));
        }
    }
}

namespace DotNetCommon.ViewModel.Wizards
{
    public class BurnDataDiscWizard : DTWizardBase
    {
        public BurnDataDiscWizard(DTWizardHostBase host)
            : base(host, ProjectType.BurnDataDisc, new SourceFilesPageVM("Files to burn, one path a line:", true))
        {
        }
    }

    public class BurnImageWizard : DTWizardBase
    {
        public BurnImageWizard(DTWizardHostBase host)
            : base(host, ProjectType.BurnImageDisc, new SourceFilesPageVM("Disc image file:", false))
        {
        }
    }
}
