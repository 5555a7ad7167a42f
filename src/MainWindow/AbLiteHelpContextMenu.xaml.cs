using System.Windows;
using System.Windows.Controls;

namespace AstroburnWPF.MainWindow
{
    /// <summary>
    /// Interaction logic for AbLiteHelpContextMenu.xaml
    /// </summary>
    public partial class AbLiteHelpContextMenu : ContextMenu
    {
        /// <summary>
        /// Item content comes from the XAML markup.
        /// </summary>
        public AbLiteHelpContextMenu()
        {
            InitializeComponent();
        }
    }
}
