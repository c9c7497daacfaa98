/*
 * Edits the parameters of a scheduled database backup job: a target directory and a file name
 * pattern. The view creates its view model on the first Loaded event only. The view model stores
 * both values as job parameters and offers a preview of the file name with control sequences
 * replaced using the current time. It also reports validation errors.
 */
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Csbehere.Modules.Scheduling.Jobs
{
    /// <summary>
    /// Interaction logic for BackupDbV.xaml
    /// </summary>
    [JobMetadata(
        DisplayName = "Záloha databáze",
        JobType = typeof(BackupDbJob))]
    public partial class BackupDbV
    {
        public BackupDbV()
        {
            InitializeComponent();
            Loaded += BackupDbV_Loaded;
        }

        private void BackupDbV_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DataContext = new BackupDbVM();
            // The handler detaches itself so that a later Loaded event does not replace the view
            // model and lose the entered values.
            this.Loaded -= BackupDbV_Loaded;
        }
    }

    class BackupDbVM : AJobVMBase
    {
        string _backupDir;
        string _fileName;

        public override IEnumerable<string> ValidationErrors
        {
            get
            {
                if (string.IsNullOrEmpty(FileName)) yield return "Parametr 'název souboru' je povinný";
                // SampleFilename returns null only when FileName is null or when
                // ReplaceControlSequences throws. A pattern that fails to expand is reported here
                // as a format error. For a null FileName, all three messages are yielded. For an
                // empty string, only the first is yielded, because IndexOfAny on an empty string
                // returns -1.
                if (SampleFilename == null) yield return "Parametr 'název souboru' nemá správný formát";
                if (FileName?.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1) yield return "Parametr 'název souboru' obsahuje jeden nebo více neplatných znaků"; ; ;
            }
        }

        public string SampleFilename
        {
            get
            {
                if (string.IsNullOrEmpty(FileName)) return FileName;

                // A name with no control sequences is shown unchanged as its own sample.
                if (Regex.IsMatch(FileName, BackupDbJob.ControlSequenceRegex) == false) return FileName;

                try
                {
                    return BackupDbJob.ReplaceControlSequences(FileName, System.DateTime.Now);
                }
                catch
                {
                    return null;
                }
            }
        }

        [JobParam(ParameterName = "directory")]
        public string BackupDir
        {
            get { return _backupDir; }
            set { SetProperty(ref _backupDir, value); }
        }

        [JobParam(ParameterName = "fileName")]
        public string FileName
        {
            get { return _fileName; }
            set 
            {
                if (SetProperty(ref _fileName, value))
                {
                    // SampleFilename is derived from FileName, so bound views are told to refresh
                    // it only when SetProperty reports a real change.
                    RaisePropertyChanged(nameof(SampleFilename));
                }
            }
        }
    }
}
