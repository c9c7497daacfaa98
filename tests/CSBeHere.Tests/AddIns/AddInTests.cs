extern alias srv;
using System.Linq;
using BakalariAddin;
using ImportExportLib;
using Quartz;
using Skola.StravneImport;
using Xunit;
using static ImportExportLib.Import;

namespace CSBeHere.Tests.AddIns
{
    public class AddInTests
    {
        // The job editor saves the strategy under the name of the service job's DoJob parameter,
        // as the number the job casts back to the strategy; the editor reloads it.
        [Fact]
        public void BakalariImportJobReadsTheStrategyItsEditorSaved()
        {
            var map = new JobDataMap();
            var editor = new BakalariDownloadPeopleVM();
            editor.SelectedStrategy = BakalariDownloadPeopleVM.MissingCourseHandlingStrategies.Single(s => s.Key == MissingCourseHandlingStrategy.SkipRecord);
            editor.SaveTo(map);

            var key = typeof(srv::csbeheresrv.Scheduling.BakalariDownloadPeopleJobImp).GetMethod("DoJob").GetParameters()[0].Name;
            Assert.Equal(MissingCourseHandlingStrategy.Skip, (MissingCourseHandlingStrategy)int.Parse((string)map[key]));
            var reloaded = new BakalariDownloadPeopleVM();
            reloaded.LoadFrom(map);
            Assert.Equal("Přeskočit záznam", reloaded.SelectedStrategy.Value);
        }

        // A chip slot stores null while unticked and keeps the chosen format for when it is ticked again.
        [Fact]
        public void ChipSlotStoresItsFormatOnlyWhileTicked()
        {
            ChipImportFormat? stored = ChipImportFormat.VISEMChip;
            var slot = new ChipImportVM(() => stored, f => stored = f);
            Assert.True(slot.ImportKey);

            slot.ImportKey = false;
            slot.ChipFormat = ChipImportFormat.MIVEZONormalChip;
            Assert.Null(stored);
            slot.ImportKey = true;
            Assert.Equal(ChipImportFormat.MIVEZONormalChip, stored);
        }

        // SkolaResources merges these labels into the client, whose module tree looks them up.
        [Fact]
        public void EverySkolaLabelHasItsText()
        {
            foreach (var p in typeof(Skola.Labels).GetProperties().Where(p => p.PropertyType == typeof(string)))
                Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), p.Name);
            Assert.Equal("Studijní skupiny", Skola.Labels.ResourceManager.GetString("Label_teams"));
        }
    }
}
