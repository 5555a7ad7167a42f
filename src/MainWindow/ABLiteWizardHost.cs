/*
 * Wizard host that registers the image-burning and data-disc wizards and keeps a tray tooltip
 * current. When an operation starts, it subscribes to the current wizard's progress page. When the
 * operation finishes, it unsubscribes from the same page, so the detach only works if
 * CurrentWizard has not changed in between. While subscribed, every CurrentProgressPos change
 * re-raises TrayToolTipText, so the tooltip follows the percentage.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DotNetCommon;
using DotNetCommon.Utils;
using DotNetCommon.ViewModel.Wizards;
using DotNetCommon.ViewModel.Wizards.Base;
using DotNetCommon.ViewModel.Wizards.Pages;

namespace AstroburnWPF.MainWindow
{
    public class ABLiteWizardHost : DTWizardHostBase
    {
        public string TrayToolTipText
        {
            get
            {
                // An erase in progress takes precedence over any wizard progress text.
                if (IsEraseInProgress)
                {
                    return DTLocalization.GetString(8330);
                }
                if (CurrentWizard?.ProgressPageVM != null && CurrentWizard.ProgressPageVM.IsOperationInProgress)
                {
                    // Joins the text, the position and a percent sign; for example, ProgressText
                    // "Burning" with position 42 gives "Burning 42%".
                    return CurrentWizard.ProgressPageVM.ProgressText + " " +
                           CurrentWizard.ProgressPageVM.CurrentProgressPos +
                           "%";
                }
                return "Astroburn Lite";
            }
        }

        public ABLiteWizardHost()
        {
            EventAggregator.OnWizardOperationStarted += EventAggregatorOnOnWizardOperationStarted;
            EventAggregator.OnWizardOperationFinished += EventAggregatorOnOnWizardOperationFinished;
        }

        private void EventAggregatorOnOnWizardOperationStarted()
        {
            if (CurrentWizard?.ProgressPageVM != null)
            {
                CurrentWizard.ProgressPageVM.PropertyChanged += ProgressPageVMOnPropertyChanged;
            }
            OnPropertyChanged("TrayToolTipText");
        }

        private void EventAggregatorOnOnWizardOperationFinished(ProjectType projectType, bool isCanceling, int result)
        {
            if (CurrentWizard?.ProgressPageVM != null)
            {
                CurrentWizard.ProgressPageVM.PropertyChanged -= ProgressPageVMOnPropertyChanged;
            }
            // The erase flag and its progress model are cleared only when the finished operation
            // is EraseDisc.
            if (projectType == ProjectType.EraseDisc)
            {
                IsEraseInProgress = false;
                eraseProgressPageVM = null;
            }
            OnPropertyChanged("TrayToolTipText");
        }

        private void ProgressPageVMOnPropertyChanged(object s, PropertyChangedEventArgs e)
        {
            // Other progress page properties do not refresh the tooltip.
            if (e.PropertyName == "CurrentProgressPos")
            {
                OnPropertyChanged("TrayToolTipText");
            }
        }

        protected override void CreateWizards()
        {
            // The list holds seven entries: index 0 is the image wizard, indexes 1 through 5 are
            // null, and index 6 is the data-disc wizard. Code that looks wizards up by position
            // depends on this layout and on skipping the nulls.
            _wizards = new List<DTWizardBase>
            {
                new BurnImageWizard(this),
                null,null,null,null,null,
                new BurnDataDiscWizard(this)
            };
        }
    }
}
