/*
 * Gives typed, change-notifying access to the EduPage settings kept in the database context's
 * global lookups under keys prefixed "EduPageAddin.". Each getter reads its key, and each setter
 * writes the same key and then raises PropertyChanged. The jobs and the import read the school
 * name, API key, teams, export window, chip format and import options from here.
 */
using System.Xml.Serialization;
using JalnoTro;
using ImportExportLib;
using static ImportExportLib.Import;

namespace CSBeHereEduPage
{
    /// <summary>
    /// Holds no state of its own apart from the supplied context, so two instances over one context
    /// see the same values.
    /// </summary>
    public class EduPageCtx : Lantavex.Base.VMBase
    {
        public CsbehereDbContext dbctx { get; }
        public EduPageCtx(CsbehereDbContext adbctx)
        {
            dbctx = adbctx;
        }

        /// <summary>
        /// Can be null when unset; both jobs refuse to run in that case, and the same holds for
        /// apikey.
        /// </summary>
        public string edupage_name
        {
            get  => dbctx.globalstring["EduPageAddin.edupage_name"];
            set
            {
                dbctx.globalstring["EduPageAddin.edupage_name"] = value;
                RaisePropertyChanged(nameof(edupage_name));
            }
        }

        public string apikey
        {
            get => dbctx.globalstring["EduPageAddin.apikey"];
            set {
                dbctx.globalstring["EduPageAddin.apikey"] = value;
                RaisePropertyChanged(nameof(apikey));
            }
        }

        /// <summary>
        /// Category IDs of both teams are stamped onto imported people, so the download job
        /// requires both to be set.
        /// </summary>
        public team StudentsTeam
        {
            get => dbctx.globalteam["EduPageAddin.StudentsTeam"];
            set
            {
                dbctx.globalteam["EduPageAddin.StudentsTeam"] = value;
                RaisePropertyChanged(nameof(StudentsTeam));
            }
        }

        public team TeachersTeam
        {
            get => dbctx.globalteam["EduPageAddin.TeachersTeam"];
            set
            {
                dbctx.globalteam["EduPageAddin.TeachersTeam"] = value;
                RaisePropertyChanged(nameof(TeachersTeam));
            }
        }

        public int DaysToExport
        {
            // An unset value falls back to 1, so exports cover the last 24 hours by default.
            get => dbctx.globalint["EduPageAddin.DaysToExport"] ?? 1;
            set
            {
                dbctx.globalint["EduPageAddin.DaysToExport"] = value;
                RaisePropertyChanged(nameof(DaysToExport));
            }
        }

        public ChipImportFormat ChipImportFormat
        {
            // Stored as the enum's integer; when unset, HIDSektorPeopleDesfireRecord is used for
            // decoding card numbers.
            get => (ChipImportFormat)(dbctx.globalint["EduPageAddin.ChipImportFormat"] ?? (int)ChipImportFormat.HIDSektorPeopleDesfireRecord);
            set
            {
                dbctx.globalint["EduPageAddin.ChipImportFormat"] = (int)value;
                RaisePropertyChanged(nameof(ChipImportFormat));
            }
        }

        /// <summary>
        /// The group ID, or null when unset, is passed to the people import as its obligatory-group
        /// argument.
        /// </summary>
        public persongroup ObligatoryButEmptyPersonGroup
        {
            get => dbctx.globalpersongroup["EduPageAddin.ObligatoryButEmptyPersonGroup"];            
            set
            {
                dbctx.globalpersongroup["EduPageAddin.ObligatoryButEmptyPersonGroup"] = value;
                RaisePropertyChanged(nameof(ObligatoryButEmptyPersonGroup));
            }
        }

        public bool DoImportKeys
        {
            // Defaults to true, meaning card keys are imported unless switched off.
            get => dbctx.globalbit["EduPageAddin.DoImportKeys"] ?? true;
            set
            {
                dbctx.globalbit["EduPageAddin.DoImportKeys"] = value;
                RaisePropertyChanged(nameof(DoImportKeys));
            }
        }
    }
}
