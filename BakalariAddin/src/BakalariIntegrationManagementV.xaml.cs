/*
 * Management screen view that creates its own view model and feeds password edits into the
 * integration settings.
 */
using Csbehere.Modules;
using System.Windows.Controls;

namespace BakalariAddin
{
	[BakalariIntegrationManagementModuleInfo]
	public partial class BakalariIntegrationManagementV : UserControl
	{
		public BakalariIntegrationManagementV()
		{
			InitializeComponent();
			DataContext = new BakalariIntegrationManagementVM();
		}
	  /// <summary>
	  /// PasswordBox.Password cannot be data-bound, so each change is copied into the settings
	  /// object by hand.
	  /// </summary>
	  private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
	  {
	    ((BakalariIntegrationManagementVM)DataContext).bakalarictx.APIPassword = ((PasswordBox)sender).Password;
	  }
	}
}
