/*
 * Help context menu whose Preferences item opens the preferences dialog as a modal window owned by
 * the application's main window, blocking the click handler until the dialog closes.
 */
using System.Windows;
using System.Windows.Controls;
using AstroburnWPF.Preferences;

namespace AstroburnWPF.MainWindow
{
    /// <summary>
    /// Interaction logic for AbLiteHelpContextMenu.xaml
    /// </summary>
    public partial class AbLiteHelpContextMenu : ContextMenu
    {
        public AbLiteHelpContextMenu()
        {
            InitializeComponent();
        }

        private void Preferences_OnClick(object sender, RoutedEventArgs e)
        {
            new PreferencesWindow(Application.Current.MainWindow).ShowDialog();
        }
    }
}
