/*
 * View model for the main window that lets the user pick the data-disc or image-disc wizard, open
 * a pro-features preview page, or show and hide the main window. The derived properties for button
 * highlighting, main button visibility and progress bar visibility have no backing fields. They
 * read the wizard host's CurrentWizard and IsHideWizardPanel. The constructor creates the preview
 * page as the first content, creates an ABLiteWizardHost and subscribes to its PropertyChanged.
 * From then on, a change to either of those host properties re-raises notifications for every
 * derived property, so bindings recompute them. Tray animation frames are gathered lazily from
 * application resources.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using AstroburnWPF.Properties;
using AstroburnWPF.View;
using DotNetCommon;
using DotNetCommon.Utils;
using DotNetCommon.ViewModel;
using DotNetCommon.ViewModel.Base;

namespace AstroburnWPF.MainWindow
{
    public class ABLiteMainWindowVM : BaseMainWindowVM
    {
        #region Commands
        /// <summary>
        /// Each command is created on first read of its property and cached in its field, so every
        /// binding gets the same instance; the CanExecute methods all return true.
        /// </summary>
        private RelayCommand _filesButton;
        public ICommand FilesButtonCommand
        {
            get { return _filesButton ?? (_filesButton = new RelayCommand(FilesButton, FilesButtonCanExecute)); }
        }

        private void FilesButton()
        {
            // Passes the ProjectType that IsHighlightedFilesButton compares against
            // CurrentWizard.WizardType, so the highlight follows this choice.
            WizardHost.ActivateExistingWizard(DotNetCommon.ViewModel.Wizards.Base.ProjectType.BurnDataDisc);
        }
        private bool FilesButtonCanExecute()
        {
            return true;
        }

        private RelayCommand _imageButton;
        public ICommand ImageButtonCommand
        {
            get { return _imageButton ?? (_imageButton = new RelayCommand(ImageButton, ImageButtonCanExecute)); }
        }

        private void ImageButton()
        {
            // Uses the same ProjectType that IsHighlightedImageButton checks.
            WizardHost.ActivateExistingWizard(DotNetCommon.ViewModel.Wizards.Base.ProjectType.BurnImageDisc);
        }
        private bool ImageButtonCanExecute()
        {
            return true;
        }

        private RelayCommand _proButton;
        public ICommand ProButtonCommand
        {
            get { return _proButton ?? (_proButton = new RelayCommand(ProButton, ProButtonCanExecute)); }
        }
        private void ProButton()
        {
            // Hides the wizard panel, which makes IsHighlightedProButton true, and swaps the
            // displayed content to the preview page built once in the constructor; the
            // wizard-changed event is then raised with null instead of a wizard.
            HideWizard(false);
            this.CurrentContent = _proFeaturesPreviewPage;
            EventAggregator.FireWizardChanged(null);
        }
        private bool ProButtonCanExecute()
        {
            return true;
        }

        private RelayCommand _showMainWindow;
        public ICommand ShowMainWindowCommand
        {
            get { return _showMainWindow ?? (_showMainWindow = new RelayCommand(ShowMainWindow, ShowMainWindowCanExecute)); }
        }
        private void ShowMainWindow()
        {
            // This command and HideMainWindow mirror each other: both set the flag, the window
            // state and the taskbar presence, here Normal and shown.
            IsVisibleMainWindow = true;

            Application.Current.MainWindow.WindowState = WindowState.Normal;
            Application.Current.MainWindow.ShowInTaskbar = true;
        }
        private bool ShowMainWindowCanExecute()
        {
            return true;
        }

        private RelayCommand _hideMainWindow;
        public ICommand HideMainWindowCommand
        {
            get { return _hideMainWindow ?? (_hideMainWindow = new RelayCommand(HideMainWindow, HideMainWindowCanExecute)); }
        }
        private void HideMainWindow()
        {
            // Sets the flag false, minimizes the main window and removes it from the taskbar.
            IsVisibleMainWindow = false;

            Application.Current.MainWindow.WindowState = WindowState.Minimized;
            Application.Current.MainWindow.ShowInTaskbar = false;
        }
        private bool HideMainWindowCanExecute()
        {
            return true;
        }

        #endregion Commands

        #region Visibility Functionality
        private bool _isVisibleMainWindow;
        public bool IsVisibleMainWindow
        {
            get { return _isVisibleMainWindow; }
            set
            {
                // The equality guard keeps bindings from getting a notification when the value
                // does not change.
                if (_isVisibleMainWindow == value)
                {
                    return;
                }

                _isVisibleMainWindow = value;
                OnPropertyChanged("IsVisibleMainWindow");
            }
        }
        #endregion End : Visibility Functionality

        #region TrayIcon

        /// <summary>
        /// Stays null until the property is first read; setting it back to null makes the next read
        /// rebuild it from resources.
        /// </summary>
        private ObservableCollection<ImageSource> _minimizeToTrayAnimatedIconCollection;

        /// <summary>
        /// Animated tray icon source collection.
        /// </summary>
        public ObservableCollection<ImageSource> MinimizeToTrayAnimatedIconCollection
        {
            get
            {
                if (_minimizeToTrayAnimatedIconCollection == null) CreateMinimizeToTrayAnimatedIconCollection();
                return _minimizeToTrayAnimatedIconCollection;
            }
            set
            {
                if (_minimizeToTrayAnimatedIconCollection == value)
                {
                    return;
                }

                _minimizeToTrayAnimatedIconCollection = value;
                OnPropertyChanged("MinimizeToTrayAnimatedIconCollection");
            }
        }
        private void CreateMinimizeToTrayAnimatedIconCollection()
        {
            _minimizeToTrayAnimatedIconCollection = new ObservableCollection<ImageSource>();

            // Probes the resource keys TrayAnimationIcon1 up to TrayAnimationIcon99 and stops at
            // the first key that does not resolve to an ImageSource. Frames must therefore be
            // numbered from 1 with no gaps. For example, if keys 1, 2 and 3 exist and 4 is
            // missing, the collection holds three frames and a key 5 is never reached. If key 1 is
            // missing, the collection stays empty.
            for (int i = 1; i < 100; i++)
            {
                ImageSource image = Application.Current.TryFindResource("TrayAnimationIcon" + i) as ImageSource;
                if (image == null) break;
                _minimizeToTrayAnimatedIconCollection.Add(image);
            }
        }
        #endregion End : TrayIcon

        #region PageVM Properties
        #region ProgressPageVM
        /// <summary>///  Get the progress page view model. The purpose is to cast property from 'IViewModelBase'
        ///              to the actual 'ProgressPageVM' type. 
        ///              It's safe to cast to ProgressPageVM because the progress page will
        ///              always have the same view model(therefore the User Control will always have the
        ///              same data context.</summary>
        public DotNetCommon.ViewModel.Wizards.Pages.ProgressPageVM ProgressPageVM
        {
            get
            {
                // Returns null when there is no current wizard, when the wizard has no progress
                // page, or when the page's model is not a ProgressPageVM.
                return WizardHost.CurrentWizard?.ProgressPage?.Model as
                            DotNetCommon.ViewModel.Wizards.Pages.ProgressPageVM;
            }
        }
        #endregion
        #endregion
        #region Highlight Main Buttons Functionality
        #region Primary (from RecordBurningFiles + MakeImageFromDisc)
        /// <summary>
        /// Check if Files Button should be highlighted
        /// </summary>
        public bool IsHighlightedFilesButton
        {
            get
            {
                // With no current wizard neither disc button is highlighted.
                if (WizardHost.CurrentWizard == null)
                {
                    return false;
                }
                return WizardHost.CurrentWizard.WizardType == DotNetCommon.ViewModel.Wizards.Base.ProjectType.BurnDataDisc;
            }
        }

        /// <summary>
        /// Check if Image Button should be highlighted
        /// </summary>
        public bool IsHighlightedImageButton
        {
            get
            {
                if (WizardHost.CurrentWizard == null)
                {
                    return false;
                }
                return WizardHost.CurrentWizard.WizardType == DotNetCommon.ViewModel.Wizards.Base.ProjectType.BurnImageDisc;
            }
        }
        #endregion
        #region PRO
        /// <summary>
        /// Check if Pro Button should be highlighted
        /// </summary>
        public bool IsHighlightedProButton
        {
            get
            {
                // True whenever the wizard panel is hidden, which is the state ProButton leaves it
                // in.
                return WizardHost.IsHideWizardPanel;
            }
        }
        #endregion

        #region IsWizardShown - used in main window "Main" button visibility
        public bool IsWizardShown
        {
            // Being true implies CurrentWizard is non-null, because both highlight properties
            // return false without a wizard.
            get { return !WizardHost.IsHideWizardPanel && (IsHighlightedFilesButton || IsHighlightedImageButton); }
        }

        /// <summary>
        /// Check if a wizard operation is currently in progress
        /// </summary>
        public bool IsWizardOperationInProgress
        {
            // Counts as not in progress when ProgressPageVM is null.
            get { return this.ProgressPageVM?.IsOperationInProgress ?? false; }
        }

        /// <summary>
        /// Change main wizard button visibility (White down arrow). This is set false during
        /// burning and copying wizard progress operations.
        /// </summary>
        public Visibility MainButtonVisibility
        {
            get
            {
                // Evaluation stops early when IsWizardShown is false, so CurrentWizard.CurrentPage
                // is only read when a wizard exists. The button is collapsed only if the wizard is
                // hidden, Next is disabled or an operation runs, and also the Pro button is not
                // highlighted. For example, with the panel hidden IsWizardShown is false, but
                // IsHighlightedProButton is true, so the result is Visible.
                if (!IsWizardShown || !this.WizardHost.CurrentWizard.CurrentPage.Model.NextIsEnabled || IsWizardOperationInProgress)
                {
                    if (!IsHighlightedProButton)
                    {
                        return Visibility.Collapsed;
                    }
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Change main wizard progressbar visibility (It's the same area as the main button
        /// however it's much wider than the main button. Just another progress bar).
        /// </summary>
        public Visibility WizardProgressbarVisibility
        {
            get
            {
                // Visible only when a wizard is shown and its operation is in progress; every
                // other combination collapses it.
                if (!IsWizardShown || !IsWizardOperationInProgress)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        #endregion IsWizardShown

        #endregion End : Highlight Main Buttons Functionality

        ///////////////////////////////////////////////////////////////////////
        #region Constructors + de-constructors +LoadVM

        public ABLiteMainWindowVM()
        {
            // Assigns the backing field directly, so no change notification is raised during
            // construction.
            _isVisibleMainWindow = true;
            _proFeaturesPreviewPage = new ProFeaturesPreviewPage();
            base.CurrentContent = _proFeaturesPreviewPage;
            // The host is assigned before the subscription that follows it, because the handler is
            // attached to this.WizardHost.
            base.WizardHost = new ABLiteWizardHost();
            this.WizardHost.PropertyChanged += OnWizardHostPropertyChanged;
        }

        /// <summary>
        /// Capture events fired from the wizard host which change the
        /// UI so that we make sure to update those values.
        /// </summary>
        private void OnWizardHostPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only these two host property names trigger a refresh. A new derived property that
            // depends on the host must be added to the notifications below, or its bindings will
            // not update.
            if (propertyChangedEventArgs.PropertyName == "IsHideWizardPanel" ||
                propertyChangedEventArgs.PropertyName == "CurrentWizard")
            {
                OnPropertyChanged("IsHighlightedFilesButton");
                OnPropertyChanged("IsHighlightedImageButton");
                OnPropertyChanged("IsHighlightedProButton");
                OnPropertyChanged("IsWizardShown");
                OnPropertyChanged("WizardErrorHolderVisibility");
                OnPropertyChanged("MainButtonVisibility");
                OnPropertyChanged("WizardProgressbarVisibility");
            }
        }

        #endregion End : Constructors + de-constructors +LoadVM
        #region User controls
        /// <summary>
        /// A single instance serves as the initial content and is reused on every Pro button click.
        /// </summary>
        private UserControl _proFeaturesPreviewPage;
        #endregion
    }
}
