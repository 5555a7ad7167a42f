/*
 * Code-behind whose constructor only loads the page's XAML-defined content.
 */
namespace AstroburnWPF.View
{
	public partial class ProFeaturesPreviewPage
	{
		public ProFeaturesPreviewPage()
		{
			InitializeComponent();
		}
	}
}
