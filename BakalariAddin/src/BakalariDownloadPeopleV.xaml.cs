/*
 * Settings view for the scheduled person-import job, tied to that job type through its metadata
 * attribute. Its view model is created on the first Loaded event rather than in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;
using Csbehere.Properties;
using Csbehere.Modules;
using Csbehere.Dialogs.ExceptionViewer;
using System.ComponentModel;
using JalnoTro;
using System.Data.Entity;
using ImportExportLib.Bakalari;
using CSBeHereReports;
using static ImportExportLib.Import;
using ImportExportLib;

namespace BakalariAddin
{
  [JobMetadata(DisplayName="Bakaláři - import osob", JobType=typeof(BakalariDownloadPeopleJob))]
  public partial class BakalariDownloadPeopleV : UserControl
  {
    public BakalariDownloadPeopleV()
    {
      InitializeComponent();
      Loaded += BakalariDownloadPeople_Loaded;
    }

    void BakalariDownloadPeople_Loaded(object sender, RoutedEventArgs e)
    {
      DataContext = new BakalariDownloadPeopleVM();
      // Unsubscribing means a later Loaded event keeps the existing view model and its current
      // selection instead of replacing it.
      Loaded -= BakalariDownloadPeople_Loaded;
    }

	}
}
