/*
 * Settings view for the scheduled authentication-export job; the metadata attribute ties it to the
 * job type, and no view model is set here.
 */
using System.Windows;
using System.Windows.Controls;
using MilaLio.Scheduling;
using Csbehere.Properties;
using CSBeHereBakalari;

namespace BakalariAddin
{
  [JobMetadata(DisplayName="Bakaláři - export průchodů", JobType=typeof(BakalariExportAuthenticationsJob))]
  public partial class BakalariExportAuthenticationsJobV : UserControl
  {
    public BakalariExportAuthenticationsJobV()
    {
      InitializeComponent();
    }
	}
}
