/*
 * Preferences dialog that sets its owner and gives its view model a close callback. Its
 * DataContext is assigned before InitializeComponent so bindings find the view model immediately.
 */
using System.Windows;

namespace AstroburnWPF.Preferences
{
    /// <summary>
    /// Interaction logic for PreferencesWindow.xaml
    /// </summary>
    public partial class PreferencesWindow : Window
    {
        public PreferencesWindow(Window owner)
        {
            Owner = owner;

            var preferencesWindowVM = new PreferencesWindowVM();
            preferencesWindowVM.CloseAction = () => { this.Close(); };
            this.DataContext = preferencesWindowVM;

            InitializeComponent();
        }

        private void btnClose_OnClick(object sender, RoutedEventArgs e)
        {
            // Closes without running the view model's Ok, so nothing is saved or applied.
            this.Close();
        }
    }
}
