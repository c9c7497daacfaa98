/*
 * Code-behind for the class-transform view: after building its XAML content, it binds a new
 * ClassTransformVM as the data context.
 */
using Csbehere.Properties;
using JalnoTro;
using Lantavex.UI.Desktop;
using System.Windows.Controls;

namespace Skola.ClassTransform
{
	[ClassTransformModuleInfo]
	public partial class ClassTransformV : UserControl
	{
		public ClassTransformV()
		{
			InitializeComponent();
			this.DataContext = new ClassTransformVM();
		}
	}
}
