/*
 * Code-behind for the district list view; it passes its data grid into a new DistrictsVM that
 * becomes the data context.
 */
using System.Windows;
using System.Windows.Controls;
using Lantavex.UI.Desktop;

namespace Skola.Districts
{
	/// <summary>
	/// Interaction logic for DistrictsV.xaml
	/// </summary>
	[DistrictsModuleInfo]
	public partial class DistrictsV : UserModule
	{
		public DistrictsV()
		{
			InitializeComponent();
			this.DataContext = new DistrictsVM(grid);
		}
	}
}
