/*
 * Hosts the wizard from the main window view model and moves it forward when Next is clicked. It
 * also shows or hides a covering border as operations start and finish, puts focus back in the
 * wizard once it becomes visible, and opens a help menu. PutWindowOnTop serves both the tray
 * restore and the base window.
 */
using System.Windows;
using DotNetCommon;
using DotNetCommon.Utils;
using DotNetCommon.ViewModel.Base;
using DotNetCommon.ViewModel.Wizards.Base;
using System.Windows.Controls.Primitives;
using System.Threading;

namespace AstroburnWPF.MainWindow
{
	public partial class ABLiteMainWindow
	{
		protected ABLiteMainWindowVM MainWindowVM
		{
			get
			{
				// Gives null when the DataContext is not this view model, and PutWindowOnTop uses
				// the result without checking.
				return DataContext as ABLiteMainWindowVM;
			}
		}

		public ABLiteMainWindow()
			: base(new ABLiteMainWindowVM())
		{
			InitializeComponent();
			Loaded += OnLoaded;
			EventAggregator.OnWizardOperationStarted += OnWizardOperationStarted;
			EventAggregator.OnWizardOperationFinished += OnWizardOperationFinished;
		}

		protected override void PutWindowOnTop()
		{
			// Runs the view model's show command first, then lets the base class bring the window
			// forward.
			MainWindowVM.ShowMainWindowCommand.Execute(null);
			base.PutWindowOnTop();
		}

		private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
		{
			// Activates the existing wizard for ProjectType.Unknown once the window has loaded.
			BaseMainWindowVM.WizardHost.ActivateExistingWizard(ProjectType.Unknown);
		}

		private void OnWizardOperationStarted()
		{
			// The border spans all three rows and is declared after them, so it draws over the
			// whole layout.
			BlockerBorder.Visibility = Visibility.Visible;
		}

		private void OnWizardOperationFinished(ProjectType projectType, bool isCanceling, int result)
		{
			BlockerBorder.Visibility = Visibility.Collapsed;
		}

		private void WizardGrid_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Only acts when the Visibility property is Visible.
			if (WizardGrid.Visibility == Visibility.Visible)
			{
				// A separate thread waits 100 ms and then sets focus through the main dispatcher;
				// any exception is swallowed.
				var thread = new Thread(() =>
				{
					Thread.Sleep(100);
					try
					{
						ThreadHelper.ExecuteInMainDispatcher(
							() =>
							{
								// ReSharper disable once PossibleNullReferenceException
								WizardContentControl.Focus();
							}, true);
					}
					catch
					{
					}
				});
				thread.Start();
			}
		}

		private void btnNext_OnClick(object sender, RoutedEventArgs e)
		{
			// These flags stay set only while the current page runs its move-next command.
			BaseApp.NextPressed = true;
			BaseApp.PreviousPressed = false;
			// ReSharper disable once PossibleNullReferenceException
			if (BaseMainWindowVM.WizardHost.CurrentWizard.CurrentPage.Model.MoveNextPageCommandExecute())
			{
				// When the page's move-next command returns true, the wizard shows its progress
				// page.
				BaseMainWindowVM.WizardHost.CurrentWizard.OnShowPage(BaseMainWindowVM.WizardHost.CurrentWizard.ProgressPage);
			}
			BaseApp.NextPressed = false;
		}

		private void btnBuyPro_OnClick(object sender, RoutedEventArgs e)
		{
			EngineHelper.GoUrl("http://shop.example?utm_campaign=lite&utm_source=app&utm_medium=buypro#pro");
		}

		private void btnShowHelp_OnClick(object sender, RoutedEventArgs e)
		{
			var imageButton = sender as UIElement;
			var helpMenu = new AbLiteHelpContextMenu();
			// The context menu opens relative to the help button that was clicked.
			helpMenu.PlacementTarget = imageButton;
			helpMenu.IsOpen = true;
		}

		#region Windows events handlers

		private void Tb_OnTrayToolMainWindowRestore(object sender, RoutedEventArgs e)
		{
			PutWindowOnTop();
		}

		#endregion
	}
}
