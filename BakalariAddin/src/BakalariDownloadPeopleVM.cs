/*
 * View model for the import job's one parameter, the strategy for missing courses. The job system
 * reads and writes it as text through MissingCourseHandlingStrategy, which converts to and from
 * the SelectedStrategy pair the view binds to. MissingCourseHandlingStrategies supplies the
 * choices and their labels, and validation never reports errors.
 */
using System.Collections.Generic;
using System.Linq;

using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;

using JalnoTro;
using ImportExportLib;
using static ImportExportLib.Import;
using ImportExportLib.Bakalari;
using ImportExportLib.Bakalari.EntityTypes;

using Lantavex.UI.Generic;
using System.Windows;

namespace BakalariAddin
{
  class BakalariDownloadPeopleVM : AJobVMBase
  {
		public override IEnumerable<string> ValidationErrors => Enumerable.Empty<string>();

		/// <summary>
		/// Starts as the first pair the dictionary enumerates.
		/// </summary>
		KeyValuePair<MissingCourseHandlingStrategy, string> _selectedStrategy = MissingCourseHandlingStrategies.First();
		public KeyValuePair<MissingCourseHandlingStrategy, string> SelectedStrategy {
			get { return _selectedStrategy; }
			set { SetProperty(ref _selectedStrategy, value); }
		}
		
		/// <summary>
		/// Stored as the enum's integer value in decimal text. The setter parses it back and looks
		/// up the label, so non-numeric text throws FormatException, and a number with no
		/// dictionary entry throws KeyNotFoundException.
		/// </summary>
		[JobParam(ParameterName = "missingCourseHandlingStrategy")]
		public string MissingCourseHandlingStrategy {
			get {
				return ((int)SelectedStrategy.Key).ToString();
			}
			set {
				var intVal = (ImportExportLib.Import.MissingCourseHandlingStrategy)int.Parse(value);
				SelectedStrategy = new KeyValuePair<MissingCourseHandlingStrategy, string>(intVal, MissingCourseHandlingStrategies[intVal]);
			}
		}

    public static Dictionary<MissingCourseHandlingStrategy, string> MissingCourseHandlingStrategies { get; } = new Dictionary<MissingCourseHandlingStrategy, string>()
	{
		{ImportExportLib.Import.MissingCourseHandlingStrategy.AbortImport , "Přerušit import"},
		{ImportExportLib.Import.MissingCourseHandlingStrategy.CreateNewStreams, "Založit třídu"},
		{ImportExportLib.Import.MissingCourseHandlingStrategy.SkipRecord, "Přeskočit záznam"}
	};
  }
}
