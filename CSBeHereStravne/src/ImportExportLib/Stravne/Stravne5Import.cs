/*
 * Reads people from a DBF file and imports each row whose DAT_IMPV column is still blank, giving
 * each person up to six card keys. ImportPeople loads the file into a DbfTransaction and drains
 * ImportProc, which stamps every yielded row in the in-memory copy only. It then resolves team
 * names and groups through mapping dialogs or automatic mapping, assigns team ids and calls
 * Import.ImportPeopleSequentially. The stamped copy is written back only after that call returns,
 * so a cancelled dialog or an exception leaves the file on disk untouched. Rows flagged VYRAZEN =
 * "T" are still imported, but they are pinned to the context's DiscardedTeam.
 */
using MilaLio;
using JalnoTro;
using SocialExplorer.IO.FastDBF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ImportExportLib.Stravne
{
    public static class Stravne5Import
    {
        private class StravnePerson : Import.IPerson
        {
            public string ID { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public Import.keyinfo[] Keys { get; set; }
            public string Group { get; set; }
            public int TeamId { get; set; }
            public bool ForceTeam { get; set; }
            public bool UpdateOnly { get; set; }
            public string TeamName { get; set; }
            public bool Discarded { get; set; }
            /// <summary>
            /// Raw card texts that could not be converted into keys; they are reported in the log
            /// after the import rather than failing it.
            /// </summary>
            public string[] BrokenKeys;
        }

        /// <summary>
        /// The six card columns are read in a fixed order, each with its own format. A null format
        /// skips its column entirely, so only configured columns can yield keys.
        /// </summary>
        private static StravnePerson RecordToPerson(DbfRecord record, ChipImportFormat? chipformat1, ChipImportFormat? chipformat2, ChipImportFormat? chipformat3, ChipImportFormat? chipformat_d, ChipImportFormat? chipformat2_d, ChipImportFormat? chipformat3_d)
        {
            List<Import.keyinfo> keys = new List<Import.keyinfo>();
            List<string> brokenkeys = new List<string>();
            // Adds to keys and brokenkeys in the enclosing method. A blank column or a missing
            // format is skipped silently and does not count as broken. Any exception from
            // GetKeyTechId or GetKeyBytes records the untrimmed raw value as broken instead.
            void ProcessCard(string karta_raw, ChipImportFormat? chipformat)
            {
                if (chipformat.HasValue && !string.IsNullOrWhiteSpace(karta_raw))
                {
                    try
                    {
                        string karta = karta_raw.Trim();
                        keys.Add(new Import.keyinfo(
                            keytechid: Import.GetKeyTechId(chipformat.Value),
                            keybytes: Import.GetKeyBytes(karta, chipformat.Value),
                            keyvalue: karta 
                        ));
                    }
                    catch
                    {
                        brokenkeys.Add(karta_raw);
                    }
                }
            }

            ProcessCard(record["KARTA"], chipformat1);
            ProcessCard(record["KARTA2"], chipformat2);
            ProcessCard(record["KARTA3"], chipformat3);

            ProcessCard(record["KARTA_D"], chipformat_d);
            ProcessCard(record["KARTA2_D"], chipformat2_d);
            ProcessCard(record["KARTA3_D"], chipformat3_d);

            return new StravnePerson
            {
                FirstName = record["JMENO"].Trim(),
                LastName = record["PRIJMENI"].Trim(),
                ID = record["ID_C"].Trim(),
                Group = record["TRIDA"].Trim(),
                BrokenKeys = brokenkeys.ToArray(),
                Keys = keys.ToArray(),
                TeamName = record["KAT_VRA"].Trim(),
                Discarded = record["VYRAZEN"] == "T"
            };
        }

        /// <summary>
        /// Edits made through DbfFile go only into _memStream. They reach the file only when Commit
        /// runs, and disposing without Commit drops them.
        /// </summary>
        private class DbfTransaction : IDisposable
        {
            public DbfFile DbfFile { get; private set; }
            private Stream _memStream;
            private readonly string _filename;

            public DbfTransaction(string fileName)
            {
                _filename = fileName;
                // Loads the copy immediately, so the file must exist and be readable when the
                // transaction is created.
                Rollback();
            }

            public void Rollback()
            {
                // copy file to memory, open dbf from memory, enable write, without changing filename
                _memStream = new MemoryStream();
                using (var fileStream = File.OpenRead(_filename))
                {
                    fileStream.CopyTo(_memStream);
                    // Rewinds the copy so DbfFile.Open reads the header from its first byte.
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
                    // Writes the whole in-memory copy over the file, starting at offset zero.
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

        /// <summary>
        /// A lazy iterator: a row is stamped with importStarted only when the caller asks for the
        /// next item, after the person has been yielded. The single record instance is reused for
        /// every row, which works because RecordToPerson copies values out of it. Every row stamped
        /// in one run gets the same timestamp.
        /// </summary>
        private static IEnumerable<StravnePerson> ImportProc(DbfTransaction transaction, ChipImportFormat? chipformat1, ChipImportFormat? chipformat2, ChipImportFormat? chipformat3, ChipImportFormat? chipformat_d, ChipImportFormat? chipformat2_d, ChipImportFormat? chipformat3_d)
        {
            var importStarted = DateTime.Now;
            var record = new DbfRecord(transaction.DbfFile.Header) { AllowDecimalTruncate = true };
            while (transaction.DbfFile.ReadNext(record))
            {

                if (String.IsNullOrWhiteSpace(record["DAT_IMPV"]))
                {
                    yield return RecordToPerson(record, chipformat1, chipformat2, chipformat3, chipformat_d, chipformat2_d, chipformat3_d);

                    // The timestamp text uses the current culture's default DateTime format.
                    record["DAT_IMPV"] = importStarted.ToString();
                    transaction.DbfFile.Update(record);
                }
            }
        }

        /// <summary>
        /// Returns null if the user cancels either mapping dialog and throws
        /// InvalidOperationException if a mapping stays invalid. In both cases nothing is committed
        /// to the DBF file.
        /// </summary>
        public static Import.ImportLog ImportPeople(Stravne5Ctx stravnectx, bool isInteractive)
        {
            using (var dbftransaction = new DbfTransaction(stravnectx.DBFFile))
            {
                // read all stravné entries in the specified file - we need to remember the full list if we want to add missing teams
                List<StravnePerson> stravne5persons = ImportProc(
                    transaction: dbftransaction,
                    chipformat1: stravnectx.ChipImportFormat1,
                    chipformat2: stravnectx.ChipImportFormat2,
                    chipformat3: stravnectx.ChipImportFormat3,
                    chipformat_d: stravnectx.ChipImportFormat1_D,
                    chipformat2_d: stravnectx.ChipImportFormat2_D,
                    chipformat3_d: stravnectx.ChipImportFormat3_D
                ).ToList();

                // fill mapping if needed
                var teamnames = stravne5persons
                    .Where(p => !p.Discarded)
                    .Select(p => p.TeamName)
                    .Distinct();
                // teamnames leaves out discarded people because they go to DiscardedTeam and need
                // no mapping. The query is lazy and is enumerated again for teamLookup, after any
                // new mapping has been saved.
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
                        // Non-interactive runs accept every proposed mapping and save it without
                        // asking.
                        exteammapvm.AddAll();
                        exteammapvm.Save();
                    }
                }

                if (!exteammapvm.MappingValid) throw new InvalidOperationException("team mapping could not be unambiguously resolved");

                // add persongroup mapping, if needed
                var coursepersgmap = new CoursePersongroupMapVM(new HashSet<string>(stravne5persons
                    .Where(p => !string.IsNullOrEmpty(p.Group))
                    .Select(p => p.Group)
                ));
                // The group dialog appears only in interactive runs. Non-interactive runs depend
                // on MappingValid alone.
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

                    foreach (var person in stravne5persons)
                    {
                        // Discarded people never appear in teamLookup, so they must take the
                        // DiscardedTeam branch. ForceTeam and UpdateOnly are set true only for
                        // them.
                        person.TeamId = person.Discarded ? stravnectx.DiscardedTeam.teamid
                                                         : teamLookup[person.TeamName].teamid;
                        person.ForceTeam = person.Discarded;
                        person.UpdateOnly = person.Discarded;
                    }
                }

                var csbheleImportLog = Import.ImportPeopleSequentially(stravne5persons, new Import.ImportOptions(), Import.MissingCourseHandlingStrategy.CREATE_AND_ALLOW_USE, isInteractive, false);

                // only commit if import successful
                dbftransaction.Commit();
                
                // report people with broken keys
                foreach (var brokenId in stravne5persons.Where(i => i.BrokenKeys.Any()))
                {
                    // Two or more broken cards use the plural message listing all of them. Exactly
                    // one card uses the singular wording.
                    if (brokenId.BrokenKeys.Length > 1)
                    {
                        csbheleImportLog.AddMessage("Člověk " + brokenId.FirstName + " " + brokenId.LastName + " ("
                                                       + brokenId.ID + ") má neplatná čísla karet "
                                                       + string.Join(", ", brokenId.BrokenKeys)
                                                       + ", importován bez těchto karet");
                    }
                    else
                    {
                        csbheleImportLog.AddMessage("Člověk " + brokenId.FirstName + " " + brokenId.LastName + " ("
                                                       + brokenId.ID + ") má neplatné číslo karty "
                                                       + brokenId.BrokenKeys.Single()
                                                       + ", importován bez této karty");
                    }
                }

                return csbheleImportLog;
            }
        }
    }
}
