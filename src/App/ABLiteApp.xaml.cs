/*
 * Starts the app: after the base startup, wraps the default settings in a user-preferences
 * manager, creates the theme manager, then creates and shows the main window, in that order.
 */
using System.Windows;
using AstroburnWPF.MainWindow;
using AstroburnWPF.Properties;
using AstroburnWPF.ViewModel;

namespace AstroburnWPF.App
{
	public partial class ABLiteApp
	{
		public static ThemeManager ThemeManager { get; private set; }

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			UserPreferencesManager = new DotNetCommon.UserPreferencesManager(Settings.Default);
			// Applies the saved theme before the first window is built.
			ThemeManager = new ThemeManager();
			MainWindow = new ABLiteMainWindow();
			MainWindow.Show();
		}
	}
}
