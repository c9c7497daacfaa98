/*
 * Imports people from a DBF file, reading a single KARTA card column with one chip format. Each
 * row that is not flagged VYRAZEN = "T" and still has a blank DAT_IMPV becomes a person, and its
 * row is stamped in an in-memory copy of the file. Team and group mapping work the same way as in
 * the multi-card import, and the copy is written back only after Import.ImportPeopleSequentially
 * returns. Whether chips are imported is decided by the context's DoImportKeys. A non-empty card
 * that cannot be converted is reported in the log, and the person is imported without it.
 */
using JalnoTro;
using SocialExplorer.IO.FastDBF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using MilaLio;

namespace ImportExportLib.Stravne
{
    public static class StravneImport
    {
        /// <summary>
        /// Karta keeps the trimmed card text so that a card which failed conversion can be detected
        /// and named in the log. ForceTeam and UpdateOnly are always false here.
        /// </summary>
        private class StravnePerson : Import.IPerson
        {
            public string ID { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Karta { get; set; }
            public Import.keyinfo[] Keys { get; set; }
            public string Group { get; set; }
            public int TeamId { get; set; }
            public bool ForceTeam => false;
            public bool UpdateOnly => false;
            public string TeamName { get; set; }
        }

        private class DbfTransaction : IDisposable
        {
            public DbfFile DbfFile { get; private set; }
            private Stream _memStream;
            private readonly string _filename;

            public DbfTransaction(string fileName)
            {
                _filename = fileName;
                Rollback();
            }

            public void Rollback()
            {
                // copy file to memory, open dbf from memory, enable write, without changing filename
                _memStream = new MemoryStream();
                using (var fileStream = File.OpenRead(_filename))
                {
                    fileStream.CopyTo(_memStream);
                    _memStream.Seek(0, SeekOrigin.Begin);
                }
                DbfFile = new DbfFile(Encoding.Default);
                DbfFile.Open(_memStream);
            }

            public void Commit()
            {
                // copy memory back to file
                using (var fileStream = File.OpenWrite(_filename))
                {
                    _memStream.Seek(0, SeekOrigin.Begin);
                    _memStream.CopyTo(fileStream);
                }
            }
            
            public void Dispose()
            {
                _memStream.Dispose();
                this.DbfFile?.Close();
            }
        }

        private static IEnumerable<StravnePerson> ImportProc(DbfTransaction transaction, ChipImportFormat chipformat)
        {
            var importStarted = DateTime.Now;
            var record = new DbfRecord(transaction.DbfFile.Header) { AllowDecimalTruncate = true };
            while (transaction.DbfFile.ReadNext(record))
            {

                // Discarded rows are neither imported nor stamped, so they keep a blank DAT_IMPV
                // and are skipped again on every later run.
                if (!(record["VYRAZEN"] == "T" || !String.IsNullOrWhiteSpace(record["DAT_IMPV"])))
                {
                    yield return RecordToPerson(record, chipformat);

                    record["DAT_IMPV"] = importStarted.ToString();
                    transaction.DbfFile.Update(record);
                }
            }
        }

        /// <summary>
        /// Any exception from GetKeyBytes_EmptyAware sets keybytes to null, and a null keybytes
        /// gives the person an empty Keys array instead of failing the row.
        /// </summary>
        private static StravnePerson RecordToPerson(DbfRecord record, ChipImportFormat chipformat)
        {
            string karta = record["KARTA"].Trim();
            var keytechid = Import.GetKeyTechId(chipformat);
            byte[] keybytes;
            try
            {
                keybytes = Import.GetKeyBytes_EmptyAware(karta, chipformat);
            }
            catch
            {
                keybytes = null;
            }

            return new StravnePerson
            {
                FirstName = record["JMENO"].Trim(),
                LastName = record["PRIJMENI"].Trim(),
                ID = record["ID_C"].Trim(),
                Group = record["TRIDA"].Trim(),
                Karta = karta,
                Keys = (keybytes == null) ? new Import.keyinfo[0] : new Import.keyinfo[] {
                    new Import.keyinfo(
                        keytechid: keytechid,
                        keybytes: keybytes,
                        keyvalue: karta
                    )},
                TeamName = record["KAT_VRA"].Trim()
            };
        }

        public static Import.ImportLog ImportPeople(StravneCtx stravnectx, bool isInteractive)
        {
            using (var dbftransaction = new DbfTransaction(stravnectx.DBFFile))
            {
                // read all stravné entries in the specified file - we need to remember the full list if we want to add missing teams
                List<StravnePerson> stravne4persons = ImportProc(dbftransaction, stravnectx.KeyTechId)
                    .ToList();

                // fill mapping if needed
                var teamnames = stravne4persons.Select(p => p.TeamName).Distinct();
                var exteammapvm = new ExternalTeamMapVM(new HashSet<string>(teamnames), stravnectx.DefaultTeam);
                if (exteammapvm.Mapping.Count > 0)
                {
                    if (isInteractive)
                    {
                        if (new Window
                        {
                            Content = new ExternalTeamMapV(),
                            DataContext = exteammapvm,
                            Width = 350,
                            Height = 350
                        }.ShowDialog() != true) return null;
                    }
                    else
                    {
                        exteammapvm.AddAll();
                        exteammapvm.Save();
                    }
                }

                if (!exteammapvm.MappingValid) throw new InvalidOperationException("team mapping could not be unambiguously resolved");

                // add persongroup mapping, if needed
                var coursepersgmap = new CoursePersongroupMapVM(new HashSet<string>(stravne4persons
                    .Where(p => !string.IsNullOrEmpty(p.Group))
                    .Select(p => p.Group)
                ));
                if (isInteractive && coursepersgmap.Mapping.Count > 0)
                {
                    if (new Window
                    {
                        Content = new CoursePersongroupMap(),
                        DataContext = coursepersgmap,
                        Width = 300,
                        Height = 350
                    }.ShowDialog() != true) return null;
                }
                if (!coursepersgmap.MappingValid)
                    throw new InvalidOperationException("Persongroup mapping could not be unambiguously resolved");

                using (var csdbctx = new CsbehereDbContext())
                {
                    // we actually don't need to know the persongroup ID when each Csbhere person independently provides this information

                    var teamLookup = teamnames.GroupJoin(csdbctx.teamaliases, tn => tn, ta => ta.teamalias1,
                            (tn, tal) => new { tn, tal })
                        .SelectMany(i => i.tal.DefaultIfEmpty(), (i, ta) => new { i.tn, ta.team })
                        .ToDictionary(kv => kv.tn, kv => kv.team);

                    foreach (var person in stravne4persons)
                    {
                        // Each team name needs exactly one alias in teamaliases by this point, or
                        // the lookup fails.
                        person.TeamId = teamLookup[person.TeamName].teamid;
                    }
                }

                // ImportChip comes from DoImportKeys, so with chip import turned off, keys are
                // built but the options ask that they not be imported.
                var csbheleImportLog = Import.ImportPeopleSequentially(stravne4persons, new Import.ImportOptions{ ImportChip=stravnectx.DoImportKeys}, Import.MissingCourseHandlingStrategy.CREATE_AND_ALLOW_USE, isInteractive, false);
                
                // only commit if import successful
                dbftransaction.Commit();
                
                // report people with broken keys
                foreach (var brokenId in stravne4persons.Where(i => !String.IsNullOrEmpty(i.Karta) && i.Keys.Length == 0))
                {
                    csbheleImportLog.AddMessage("Člověk " + brokenId.FirstName + " " + brokenId.LastName + " ("
                                                   + brokenId.ID + ") má neplatné číslo karty "
                                                   + brokenId.Karta
                                                   + ", importován bez karty");
                }

                return csbheleImportLog;
            }
        }
    }
}
