/*
 * Turns person records from outside sources, with their chip codes, into person, group and key
 * rows in a database context. Static helpers convert chip code text in several formats into key
 * bytes and a matching key technology id, which callers pack into keyinfo values on IPerson
 * records. ImportPeople groups records by the database person they resolve to and picks a team and
 * group for each group. It then sets aside records that lack a required group and checks chip
 * collisions for wiegand26 and mivezo readers. Last, it applies name, group, team and key changes
 * and saves once. ImportPeopleSequentially applies records one at a time, in order, without the
 * grouping or collision passes, and both return an ImportLog that is left unsaved when they stop
 * early.
 */
using JalnoTro;
using CSBeHereEFPlus;
using CSBeHereReports;
using CSBeHereReports.Reports;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Text;
using System.Windows;

namespace ImportExportLib
{
    public static class Import
    {
        /// <summary>
        /// Reads each two-character pair at an even offset as one hex byte, so "0A1B" gives {0x0A,
        /// 0x1B}. There are no checks here: a non-hex pair makes Convert.ToByte throw, and an odd
        /// length makes the last Substring run past the end and throw.
        /// </summary>
        private static byte[] GetBinaryFromHexString(string s)
        {
            return Enumerable.Range(0, s.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(s.Substring(x, 2), 16)).ToArray();
        }

        /// <summary>
        /// Non-throwing form of the hex parse: it returns false with null bytes instead of raising,
        /// and parses with the invariant culture so the result does not depend on the machine's
        /// locale.
        /// </summary>
        private static bool TryGetBinaryFromHexString(string s, out byte[] bytes)
        {
            // Rejecting odd lengths first keeps every Substring(x, 2) below inside the string.
            if (s.Length % 2 != 0)
            {
                bytes = null;
                return false;
            }
            // Each pair becomes (parsed, value). On failure the value is the default 0, but it is
            // never used because of the All check. Every pair is parsed before the check, so one
            // bad pair anywhere fails the whole string. An empty string has no pairs, All is true
            // on an empty list, and the result is true with an empty array.
            var list = Enumerable.Range(0, s.Length).Where(x => x % 2 == 0).Select(x =>
            {
                byte b;
                if (byte.TryParse(s.Substring(x, 2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out b))
                    return (true, b);
                return (false, b);
            }).ToList();
            if (list.All(b => b.Item1))
            {
                bytes = list.Select(b => b.Item2).ToArray();
                return true;
            }
            else
            {
                bytes = null;
                return false;
            }
        }

        /// <summary>
        /// Parses a hex mifare code and reverses its byte order, so the last pair comes first:
        /// "04A1B2" gives {04, A1, B2}, which becomes {B2, A1, 04}. Both branches reverse, so a
        /// 7-byte code and a code of any other length are treated the same. It returns false and
        /// null when the hex parse fails.
        /// </summary>
        public static bool TryGetHexMifareKeyBytes(string PersonKeyCode, out byte[] bytes)
        {
            byte[] nonReversedBytes;
            if (TryGetBinaryFromHexString(PersonKeyCode, out nonReversedBytes))
            {
                if (nonReversedBytes.Length == 7)
                {
                    bytes = nonReversedBytes.Reverse().ToArray();
                }
                else
                {
                    bytes = nonReversedBytes.Reverse().ToArray();
                }
                return true;
            }
            else
            {
                bytes = null;
                return false;
            }
        }

        /// <summary>
        /// Turns chip code text into key bytes for the given import format, throwing on text that
        /// does not parse and on formats with no case here. GetKeyTechId gives the technology id
        /// that must be stored together with these bytes.
        /// </summary>
        public static byte[] GetKeyBytes(string PersonKeyCode, ChipImportFormat PersonChipFormat)
        {
            switch (PersonChipFormat)
            {
                case ChipImportFormat.MIVEZO_EM:
                case ChipImportFormat.MIVEZO:
                    // MIVEZO codes are decimal text for an unsigned 32-bit number, so the result
                    // is always 4 bytes. BitConverter gives machine byte order, which is
                    // little-endian on the usual platforms, and Reverse puts the most significant
                    // byte first: "258" is 0x00000102, which gives {02,01,00,00} and then
                    // {00,00,01,02}. Text with a minus sign, a value that overflows, or non-digit
                    // text fails TryParse and throws.
                    uint parsed;
                    if (uint.TryParse(PersonKeyCode, out parsed))
                        return BitConverter.GetBytes(parsed).Reverse().ToArray();
                    else
                        throw new Exception(PersonKeyCode + " není platný mivezo kód čipu!");
                case ChipImportFormat.Hex_Mifare:
                    byte[] hexmifarekeybytes;
                    // Hex_Mifare bytes come back reversed, and their length is whatever the hex
                    // text gives.
                    if (TryGetHexMifareKeyBytes(PersonKeyCode, out hexmifarekeybytes))
                        return hexmifarekeybytes;
                    else
                        throw new Exception(PersonKeyCode + " is no valid mifare key code!");
                case ChipImportFormat.E_EM:
                    // E_EM codes are the letter E followed by hex, so "E0102030405" gives
                    // {01,02,03,04,05}. The check is case-sensitive, so a lowercase e throws. An
                    // empty string makes the index [0] throw IndexOutOfRangeException before this
                    // message is built; GetKeyBytes_EmptyAware guards against that case.
                    if (PersonKeyCode[0] != 'E')
                        throw new Exception("Číslo karty (" + PersonKeyCode + ") nezačíná E!");
                    return GetBinaryFromHexString(PersonKeyCode.Substring(1));
                default:
                    throw new InvalidOperationException("bakalari: cannot get personkeybytes for key format " + PersonChipFormat);
            }
        }

        /// <summary>
        /// A null or empty code means the record has no chip: this returns null instead of
        /// throwing, and any other text goes through GetKeyBytes unchanged.
        /// </summary>
        public static byte[] GetKeyBytes_EmptyAware(string PersonKeyCode, ChipImportFormat PersonChipFormat)
        {
            if (string.IsNullOrEmpty(PersonKeyCode)) return null;
            return GetKeyBytes(PersonKeyCode, PersonChipFormat);
        }

        /// <summary>
        /// Maps an import format to the technology id stored with its key, and must agree with
        /// GetKeyBytes. The collision checks in ImportPeople expect these lengths: mivezo and
        /// mivezo_em hold 4 bytes, and em holds 5, which an E_EM code gives when it has ten hex
        /// digits after the E.
        /// </summary>
        public static KeyTechId GetKeyTechId(ChipImportFormat PersonChipFormat)
        {
            switch (PersonChipFormat)
            {
                case ChipImportFormat.MIVEZO_EM:
                    return KeyTechId.mivezo_em;
                case ChipImportFormat.MIVEZO:
                    return KeyTechId.mivezo;
                case ChipImportFormat.Hex_Mifare:
                    return KeyTechId.fullmifare;
                case ChipImportFormat.E_EM:
                    return KeyTechId.em;
                default:
                    throw new InvalidOperationException("bakalari: cannot get personkeytechid for key format " + PersonChipFormat);
            }
        }

        /// <summary>
        /// Treats two imported records as the same person when first name, last name and group text
        /// match exactly, using ordinal, case-sensitive string equality. ID, team and keys are not
        /// compared; team conflicts are settled separately through TeamId and ForceTeam.
        /// </summary>
        private static bool ImportedPeopleEquals(IPerson p1, IPerson p2)
        {
            if (p1.FirstName != p2.FirstName) return false;
            if (p1.LastName != p2.LastName) return false;
            if (p1.Group != p2.Group) return false;
            return true;
        }

        /// <summary>
        /// Chooses which parts of each record are written; every option defaults to true. The
        /// import methods read ImportName and ImportChip, and in most places ImportCourse, through
        /// .Value, so a null value throws InvalidOperationException. Set all three before calling.
        /// </summary>
        public class ImportOptions
        {
            public bool? ImportName { get; set; } = true;
            public bool? ImportCourse { get; set; } = true;
            public bool? ImportChip { get; set; } = true;
        }

        /// <summary>
        /// Collects messages in the order they are added; the import methods set Summary themselves
        /// at the end or leave it null when they stop early.
        /// </summary>
        public class ImportLog
        {
            private List<string> _entries = new List<string>();
            public IEnumerable<string> LogEntries => _entries;
            public string Summary { get; set; }

            public void AddMessage(string logMessage)
            {
                _entries.Add(logMessage);
            }

            internal void Clear()
            {
                _entries.Clear();
            }

            /// <summary>
            /// Copies Summary and every entry, in order, into a new LogReport under a fixed title.
            /// </summary>
            public LogReport GenerateReport()
            {
                var rep = new LogReport() { Title = "Import osob do systému CsBeHere", Summary = this.Summary };
                foreach (var item in _entries)
                    rep.AddMessage(item);
                return rep;
            }
        }

        /// <summary>
        /// One incoming record. ID is matched against the main and alternate external numbers in
        /// the database, and TeamId picks the team. ForceTeam lets that team replace an existing
        /// person's team. UpdateOnly is read only by ImportPeopleSequentially, which skips such a
        /// record when no person with that ID exists.
        /// </summary>
        public interface IPerson
        {
            string ID { get; }
            string FirstName { get; }
            string LastName { get; }
            string Group { get; }
            keyinfo[] Keys { get; }
            int TeamId { get; }
            bool ForceTeam { get; }
            bool UpdateOnly { get; }
        }

        /// <summary>
        /// Decides what happens to group text that has no alias in the database. The extra names
        /// are aliases that share the base members' values: CreateNewStreams, CREATE_AND_ALLOW_USE,
        /// NewDummy and OnlyAddNewOnes all equal Create, SkipRecord equals Skip and AbortImport
        /// equals Stop. ImportAnyway is handled only in ImportPeople; in ImportPeopleSequentially
        /// it reaches the "unknown strategy" exception.
        /// </summary>
        public enum MissingCourseHandlingStrategy
        {
            Stop = 1,
            Create = 2,
            Skip = 3,
            ImportAnyway = 4,
            AbortImport = Stop, CreateNewStreams = Create, SkipRecord = Skip, CREATE_AND_ALLOW_USE = Create, NewDummy = Create, OnlyAddNewOnes = Create
        }

        /// <summary>
        /// One chip of a record: its technology id, its raw bytes and its display name. Equality
        /// compares the bytes by content, not by array reference.
        /// </summary>
        public readonly struct keyinfo
        {
            public readonly KeyTechId keytechid;
            public readonly byte[] bytes;
            public readonly string name;

            public keyinfo(KeyTechId keytechid, byte[] keybytes, string keyvalue)
            {
                this.keytechid = keytechid;
                this.bytes = keybytes;
                this.name = keyvalue;
            }

            public override bool Equals(object obj)
            {
                if (obj is keyinfo)
                {
                    var other = (keyinfo)obj;
                    // All three parts must match: the technology id, every byte in order, and the
                    // name.
                    return keytechid == other.keytechid && bytes.SequenceEqual(other.bytes) && name.Equals(other.name);
                }
                return false;
            }

            public override int GetHashCode()
            {
                // The hash adds the technology id's hash, the sum of the byte values and the
                // name's hash. Equal keys always have equal byte sums, so the hash agrees with
                // Equals. {01,02}, {02,01} and {03} all add 3.
                return keytechid.GetHashCode() + bytes.Sum(b => b) + name.GetHashCode();
            }
        }

        /// <summary>
        /// A settable IPerson in which ForceTeam and UpdateOnly default to false. Both import
        /// methods iterate Keys when ImportChip is true, so give an array there, even an empty one.
        /// </summary>
        public class SimplePerson : IPerson
        {
            public string ID { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Group { get; set; }
            public keyinfo[] Keys { get; set; }
            public int TeamId { get; set; }
            public bool ForceTeam { get; set; } = false;
            public bool UpdateOnly { get; set; } = false;
        }

        /// <summary>
        /// Compares sequences by content. The collision checks use it so that byte arrays can act
        /// as dictionary keys; without it, arrays would match only by reference.
        /// </summary>
        public class EnumerableComparer<T> : IEqualityComparer<IEnumerable<T>>
        {
            public bool Equals(IEnumerable<T> x, IEnumerable<T> y)
            {
                // The same reference, including two nulls, counts as equal; one null against a
                // non-null sequence does not.
                return x == y || (x != null && y != null && x.SequenceEqual(y));
            }

            public int GetHashCode(IEnumerable<T> obj)
            {
                // For bytes, each element's hash is its own value, so {1,2} goes 17, then
                // 23*17+1=392, then 23*392+2=9018. Order changes the result, which fits
                // SequenceEqual. Null elements are left out, and overflow wraps in the default
                // unchecked context.
                return obj.Where(e => e != null).Select(e => e.GetHashCode()).Aggregate(17, (a, b) => (23 * a) + b);
            }
        }

        /// <summary>
        /// The named forms the add-ins and plug-ins call; they run the one import below. The import
        /// has no switch for keepPreviouslyAppliedCourses, forceReoverwrite or autocreatecarryoutorcategory.
        /// </summary>
        public static ImportLog ImportPeople(IEnumerable<IPerson> importedPeople, ImportOptions Options, int? ambiguousTeamId, int? obligatoryPersongroupId, MissingCourseHandlingStrategy strategyForMissingCourses, bool keepPreviouslyAppliedCourses, bool interactive = true)
            => ImportPeople(importedPeople, Options, ambiguousTeamId, obligatoryPersongroupId, strategyForMissingCourses, interactive);

        /// <summary>
        /// Drops forceReoverwrite and autocreatecarryoutorcategory and forwards the rest. The inner
        /// six-argument call binds to the overload below, because C# prefers the candidate that
        /// needs no default arguments.
        /// </summary>
        public static ImportLog ImportPeople(IEnumerable<IPerson> importedPeople, ImportOptions Options, int? obligatoryTeamId, int? obligatoryPeopleGroupId, MissingCourseHandlingStrategy strategy, bool forceReoverwrite = false, bool autocreatecarryoutorcategory = false, bool interactive = false)
            => ImportPeople(importedPeople, Options, obligatoryTeamId, obligatoryPeopleGroupId, strategy, interactive);

        /// <summary>
        /// The grouped import. AmbiguousTeamId is used only when records for a new person disagree
        /// on team and none forces one. obligatorybutemptypersongroupid is used for records with
        /// empty group text whose team requires a group. The method returns without saving on empty
        /// input, on the Stop strategy, or when the group prompt is cancelled.
        /// </summary>
        public static ImportLog ImportPeople(IEnumerable<IPerson> importedPeople, ImportOptions Options, int? AmbiguousTeamId, int? obligatorybutemptypersongroupid, MissingCourseHandlingStrategy MissingCourseHandlingStrategy, bool interactive)
        {
            if (importedPeople == null) throw new ArgumentNullException(nameof(importedPeople));
            if (Options == null) throw new ArgumentNullException(nameof(Options));

            var log = new ImportLog();
            // Count() enumerates the input here and ToLookup enumerates it again below, so a
            // lazily produced sequence must yield the same records both times.
            if (importedPeople.Count() == 0)
            {
                log.Summary = "Žádné osoby k importování";
                return log;
            }

            using (var db = new CsbehereDbContext())
            {
                // Maps every external number, main numbers of persons together with alternate
                // numbers, to its person. ToDictionary throws ArgumentException when one number
                // occurs twice across both sets, and that stops the import before any change.
                var mainexternalnrpersonpairs = from p in db.persons where p.mainexternalnr != null select new { id = p.mainexternalnr, person = p };
                var alternateexternalnrpersonpairs = from pan in db.personalternatenrs select new { id = pan.alternatenr, person = pan.person };
                var peoplebyid = mainexternalnrpersonpairs.Concat(alternateexternalnrpersonpairs).ToDictionary(i => i.id, i => i.person);

                // Groups records by who they resolve to. A known number gives the key (person,
                // null), so records carrying a person's main number and records carrying one of
                // its alternate numbers share one group. An unknown number gives the key (null,
                // ID), which groups records with the same new ID.
                var personidgroupedpeople = importedPeople.ToLookup(i =>
                {
                    if (peoplebyid.TryGetValue(i.ID, out var p))
                        return ((JalnoTro.person)p, (string)null);
                    else
                        return ((JalnoTro.person)null, i.ID);
                });

                // Counts records left out; each skip path adds either the size of its group or one
                // per record, and the total goes into the summary.
                int skipped = 0;

                // Each tuple holds all records of a group, the representative record whose fields
                // are applied, the existing person or null for a new one, the target team, and
                // whether that team is forced onto an existing person.
                var intermediateresult = new List<(IEnumerable<IPerson>, IPerson, JalnoTro.person, JalnoTro.team, bool)>();

                foreach (var persongrouping in personidgroupedpeople)
                {
                    // Both lists feed the team choice: the distinct TeamIds across the group, and
                    // the distinct TeamIds among records that set ForceTeam.
                    var differentTeamIds = persongrouping.Select(i => i.TeamId).Distinct().ToList();
                    var forcingTeamIds = persongrouping.Where(i => i.ForceTeam).Select(i => i.TeamId).Distinct().ToList();
                    if (persongrouping.Key.Item1 == null)
                    {
                        //fetching through id
                        var first = persongrouping.First();
                        // For a new ID the group is accepted only when every record agrees with
                        // the first. Exactly one forced team wins. Otherwise a single shared
                        // TeamId is used, and disagreeing TeamIds fall back to AmbiguousTeamId.
                        // For example, TeamIds 3,3 give team 3; TeamIds 3,5 with no force give
                        // AmbiguousTeamId; TeamIds 3,5 with ForceTeam only on 5 give team 5,
                        // forced.
                        if (persongrouping.All(i => ImportedPeopleEquals(i, first)))
                        {
                            int? teamid;
                            bool force;
                            if (forcingTeamIds.Count == 1)
                            {
                                teamid = forcingTeamIds.Single();
                                force = true;
                            } else {
                                if (differentTeamIds.Count > 1)
                                    teamid = AmbiguousTeamId;
                                else
                                    teamid = differentTeamIds.Single();
                                force = false;
                            }
                            // A null AmbiguousTeamId skips the whole group. Single throws when the
                            // chosen team id is not in the database.
                            if (teamid.HasValue)
                                intermediateresult.Add((persongrouping, first, null, db.teams.Single(t => t.teamid == teamid.Value), force));
                            else
                            {
                                log.AddMessage($"Přeskočeno ({persongrouping.Count()}) chybných záznamů s ID {persongrouping.Key.Item2} - nejednoznačný tým");
                                skipped += persongrouping.Count();
                            }
                        }
                        else
                        {
                            log.AddMessage($"Přeskočeno ({persongrouping.Count()}) chybných záznamů s ID {persongrouping.Key.Item2} - záznamy s různým jménem/příjmením/skupinou, ovšem se stejným ID");
                            skipped += persongrouping.Count();
                        }
                    }
                    else
                    {
                        //fetching through external nr
                        var mainexternalnrmatch = persongrouping.Where(i => i.ID == persongrouping.Key.Item1.mainexternalnr).ToList();
                        {
                            // For an existing person, only records whose ID equals the person's
                            // main external number steer the update. Records that reached this
                            // person only through alternate numbers ride along as duplicates. If
                            // no main-number record exists, each record in the group is logged and
                            // skipped one by one.
                            if (mainexternalnrmatch.Count == 0)
                            {
                                foreach (var discarded in persongrouping)
                                {
                                    log.AddMessage($"Přeskočen záznam {discarded.FirstName} {discarded.LastName} ({discarded.ID}) - v importovaných datech chybí řídicí záznam {persongrouping.Key.Item1.mainexternalnr}");
                                    skipped++;
                                }
                            }
                            else
                            {
                                var first = mainexternalnrmatch.First();
                                // The main-number records must agree with each other. The team is
                                // the forced one when exactly one distinct forced TeamId occurs in
                                // the whole group, alternate-number records included; otherwise
                                // the person keeps its current team, unforced.
                                if (mainexternalnrmatch.All(i => ImportedPeopleEquals(i, first)))
                                {
                                    if (forcingTeamIds.Count == 1)
                                    {
                                        var forcedteamid = forcingTeamIds.Single();
                                        intermediateresult.Add((persongrouping, first, persongrouping.Key.Item1, db.teams.Single(t => t.teamid == forcedteamid), true));
                                    }
                                    else
                                        intermediateresult.Add((persongrouping, first, persongrouping.Key.Item1, persongrouping.Key.Item1.team, false));
                                }
                                else
                                {
                                    log.AddMessage($"Přeskočeno ({persongrouping.Count()}) chybných záznamů s řídicím ID {persongrouping.Key.Item1.mainexternalnr} (záznamy s různým jménem/příjmením/skupinou, ovšem se stejným řídicím ID)");
                                    skipped += persongrouping.Count();
                                }
                            }
                        }
                    }
                }
                // Maps alias text to its group and is loaded once. The Create strategy adds
                // entries, so later records with the same text reuse the new group instead of
                // creating another.
                var groupaliases = db.persongroupaliases.ToDictionary(pga => pga.alias, pga => pga.persongroup);

                // The same tuple as above, extended with the resolved group, or null for no group.
                var onemorestep = new List<(IEnumerable<IPerson>, IPerson, JalnoTro.person, JalnoTro.team, bool, JalnoTro.persongroup)>();
                foreach (var ir in intermediateresult)
                {
                    // Groups are resolved only when ImportCourse is true and either the record has
                    // group text, or its team requires a group and a fallback id was given. Every
                    // other record gets a null group, and the next pass decides whether that is
                    // allowed.
                    if (Options.ImportCourse == true && ((ir.Item4.requiresgroup && obligatorybutemptypersongroupid.HasValue) || !string.IsNullOrEmpty(ir.Item2.Group)))
                    {
                        // Empty text on a team that requires a group takes the fallback group;
                        // Single throws when that id is not in the database.
                        if (string.IsNullOrEmpty(ir.Item2.Group))
                        {
                            onemorestep.Add((ir.Item1, ir.Item2, ir.Item3, ir.Item4, ir.Item5, db.persongroups.Single(pg2 => pg2.persongroupid == obligatorybutemptypersongroupid.Value)));
                            continue;
                        }
                        if (groupaliases.TryGetValue(ir.Item2.Group, out var pg))
                        {
                            onemorestep.Add((ir.Item1, ir.Item2, ir.Item3, ir.Item4, ir.Item5, pg));
                            continue;
                        }
                        else
                        {
                            // For an unknown alias, Create adds a group named after the text plus
                            // an alias equal to the text. The context tracks both, and they are
                            // written only by the final SaveChanges.
                            if (MissingCourseHandlingStrategy == MissingCourseHandlingStrategy.Create)
                            {
                                var missinggroup = db.persongroups.Add(new JalnoTro.persongroup() { name = ir.Item2.Group });
                                missinggroup.persongroupaliases.Add(new JalnoTro.persongroupalias() { alias = ir.Item2.Group, persongroup = missinggroup });
                                groupaliases[ir.Item2.Group] = missinggroup;
                                onemorestep.Add((ir.Item1, ir.Item2, ir.Item3, ir.Item4, ir.Item5, missinggroup));
                                continue;
                            }
                            else if (MissingCourseHandlingStrategy == MissingCourseHandlingStrategy.Skip)
                            {
                                // Skip drops the whole group and counts every record in it,
                                // duplicates included.
                                log.AddMessage($"Přeskočen záznam {ir.Item2.FirstName} {ir.Item2.LastName} ({ir.Item2.ID}) i s případnými duplicitami - neznámá třída '{ir.Item2.Group}'");
                                skipped += ir.Item1.Count();
                                continue;
                            }
                            else if (MissingCourseHandlingStrategy == MissingCourseHandlingStrategy.ImportAnyway)
                            {
                                // ImportAnyway keeps the record with no group; the next pass can
                                // still set it aside if its team requires a group.
                                onemorestep.Add((ir.Item1, ir.Item2, ir.Item3, ir.Item4, ir.Item5, null));
                                continue;
                            }
                            else if (MissingCourseHandlingStrategy == MissingCourseHandlingStrategy.Stop)
                            {
                                // Stop returns before SaveChanges, and the context is disposed, so
                                // nothing tracked so far is written.
                                log.AddMessage($"Import přerušen, žádné změny neprovedeny: {ir.Item2.FirstName} {ir.Item2.LastName} ({ir.Item2.ID}) - neznámá třída '{ir.Item2.Group}'");
                                return log;
                            }
                            else
                                throw new Exception("unknown strategy");
                        }
                    }
                    else
                        onemorestep.Add((ir.Item1, ir.Item2, ir.Item3, ir.Item4, ir.Item5, null));
                }

                var result = new List<(IEnumerable<IPerson>, IPerson, JalnoTro.person, JalnoTro.team, bool, JalnoTro.persongroup)>();
                var missingcoursetotal = new List<(IPerson, JalnoTro.team)>();
                var teamIdMap = db.teams.ToDictionary(t => t.teamid);
                foreach (var ir in onemorestep)
                {
                    var team = ir.Item4 ?? ir.Item3.team;
                    // A record needs a group when its team requires one. With ImportCourse on, the
                    // resolved group must be non-null. With it off, groups are left as they are,
                    // so an existing person must already have one, and a new person never does.
                    // Records failing this are set aside and are not counted in skipped.
                    if (team.requiresgroup && ((Options.ImportCourse.Value && ir.Item6 == null) || (!Options.ImportCourse.Value && (ir.Item3 == null || ir.Item3.persongroup == null))))
                    {
                        missingcoursetotal.Add((ir.Item2, team));
                        continue;
                    }
                    result.Add(ir);
                }

                // The prompt appears only in interactive mode: one OK/Cancel box naming the first
                // offending team. OK goes on without the set-aside records; Cancel logs the first
                // of them and returns without saving. Outside interactive mode the set-aside
                // records are dropped without a message.
                if (missingcoursetotal.Any() && interactive)
                {
                    var f = missingcoursetotal.First();
                    if (Options.ImportCourse.Value)
                    {
                        // The two prompts differ only in whether the missing group belongs to the
                        // import data or to the database.
                        if (System.Windows.MessageBox.Show($"Některé záznamy v importních datech nemají vyplněnou třídu, přestože je třída povinná pro vybranou kategorii '{f.Item2.name}'. Přeskočit tyto záznamy?", "Pole třída je povinné", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                        {
                            log.AddMessage($"Import ukončen: {f.Item1.FirstName} {f.Item1.LastName} ({f.Item1.ID}) - chybí třída!");
                            return log;
                        }
                    }
                    else
                    if (System.Windows.MessageBox.Show($"Některé záznamy v databázi nemají vyplněnou třídu, přestože je třída povinná pro vybranou kategorii '{f.Item2.name}'. Přeskočit tyto záznamy?", "Pole třída je povinné", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                    {
                        log.AddMessage($"Import ukončen: {f.Item1.FirstName} {f.Item1.LastName} ({f.Item1.ID}) - chybí třída!");
                        return log;
                    }
                }

                // Holds keys excluded by the collision checks, identified by record instance and
                // index in its Keys array; the save loop leaves these out.
                var skippedkeys = new HashSet<(IPerson, int)>();

                // The collision checks run only when chips are imported, over result in import
                // order.
                if (Options.ImportChip.Value)
                {
                    // Single throws unless there is exactly one globals row, and a null
                    // allowwiegand26 counts as not allowed.
                    var wiegand26allowed = db.csbehereglobals.Single().allowwiegand26 ?? false;
                    if (wiegand26allowed)
                    {
                        // Two reader encodings are checked for collisions: wiegand26 compares only
                        // the last 3 bytes of each chip and mivezo the last 4. Two different chips
                        // can share those bytes, and the reader cannot tell them apart. The first
                        // holder wins and later keys are recorded in skippedkeys. Because result
                        // keeps import order, the earlier record keeps the chip.
                        var w26keysown = new Dictionary<byte[], (IPerson, byte[])>(new EnumerableComparer<byte>());
                        foreach (var r in result)
                        {
                            for (int i = 0; i < r.Item2.Keys.Length; i++)
                            {
                                var key = r.Item2.Keys[i];
                                byte[] normalizedkey;
                                switch (key.keytechid)
                                {
                                    case KeyTechId.wiegand26:
                                        if (key.bytes.Length != 3) throw new InvalidOperationException("import hlasi wiegand26, ale nedodava 3 bajty?!");
                                        normalizedkey = key.bytes;
                                        break;
                                    case KeyTechId.em:
                                        if (key.bytes.Length != 5) throw new InvalidOperationException("import hlasi fullem, ale nedodava 5 bajtu?!");
                                        // An em key holds 5 bytes, and wiegand26 sees only the
                                        // lowest 3, so Skip(2) drops the first two. mivezo_em keeps
                                        // the last 3 of its 4 bytes the same way.
                                        normalizedkey = key.bytes.Skip(2).ToArray();
                                        break;
                                    case KeyTechId.mivezo:
                                        if (key.bytes.Length != 4) throw new InvalidOperationException("import hlasi mivezo, ale nedodava 4 bajty?!");
                                        // Plain mivezo keys skip the wiegand26 check and are compared
                                        // only in the mivezo pass. A wrong length still throws here,
                                        // and this throw is not caught by the mivezo pass's try.
                                        continue;
                                    case KeyTechId.mivezo_em:
                                        if (key.bytes.Length != 4) throw new InvalidOperationException("import hlasi visem, ale nedodava 4 bajty?!");
                                        normalizedkey = key.bytes.Skip(1).ToArray();
                                        break;
                                    case KeyTechId.fullmifare:
                                        // fullmifare keeps its last 3 bytes, whatever its length.
                                        // With fewer than 3 bytes, Skip gets a negative count and
                                        // keeps everything, so the length check below throws.
                                        normalizedkey = key.bytes.Skip(key.bytes.Length - 3).ToArray();
                                        break;
                                    default:
                                        throw new InvalidOperationException("neznama technologie cipu");
                                }
                                // Every branch should yield 3 bytes. This throw, like every length
                                // or technology error in this pass, leaves ImportPeople unsaved,
                                // because this pass has no catch.
                                if (normalizedkey.Length != 3) throw new InvalidOperationException("nepodarilo se ziskat wiegand26 bajty");
                                // The first owner keeps the slot, and a later key that collides is
                                // logged with both chips in hex and then skipped. Two keys of the
                                // same record can also collide with each other.
                                if (w26keysown.TryGetValue(normalizedkey, out var conflict))
                                {
                                    log.AddMessage($"Osobě {r.Item2.LastName} {r.Item2.FirstName} nebude importován čip {BitConverter.ToString(key.bytes)}, neboť není pro wiegand26 rozlišitelný od čipu {BitConverter.ToString(conflict.Item2)} osoby {conflict.Item1.LastName} {conflict.Item1.FirstName}.");
                                    skippedkeys.Add((r.Item2, i));
                                }
                                else
                                    w26keysown.Add(normalizedkey, (r.Item2, key.bytes));
                            }
                        }
                    }
                    // The second pass compares 4-byte mivezo forms. It runs whether or not
                    // wiegand26 is allowed, and it also sees keys the first pass already skipped.
                    var visemkeysown = new Dictionary<byte[], (IPerson, byte[])>(new EnumerableComparer<byte>());
                    foreach (var r in result)
                    {
                        for (int i = 0; i < r.Item2.Keys.Length; i++)
                        {
                            var key = r.Item2.Keys[i];
                            byte[] normalizedkey;
                            // Keys without bytes are left out of the mivezo check. They are not added
                            // to skippedkeys, so the save loop still looks them up.
                            if (key.bytes != null)
                            {
                                // Any exception for one key, such as a bad length, wiegand26 not
                                // being allowed or an unknown technology, is logged with the key's
                                // name and skips only that key, so the import goes on.
                                try
                                {
                                    switch (key.keytechid)
                                    {
                                        case KeyTechId.wiegand26:
                                            if (key.bytes.Length != 3) throw new InvalidOperationException("import hlasi wiegand26, ale nedodava 3 bajty?!");
                                            if (!wiegand26allowed) throw new InvalidOperationException("nelze importovat wiegand26, kdyz neni v db povolen!");
                                            // Wiegand26 keys take no part in the mivezo collision
                                            // check. They are only validated here, and importing
                                            // them throws when the database does not allow
                                            // wiegand26. The catch below turns that throw into a
                                            // skipped key rather than an aborted import.
                                            continue;
                                        case KeyTechId.em:
                                            if (key.bytes.Length != 5) throw new InvalidOperationException("import hlasi fullem, ale nedodava 5 bajtu?!");
                                            // For mivezo, an em key drops its first byte, leaving 4
                                            // bytes that can be compared with mivezo and mivezo_em
                                            // codes. mivezo and mivezo_em are already 4 bytes and are
                                            // used as they are.
                                            normalizedkey = key.bytes.Skip(1).ToArray();
                                            break;
                                        case KeyTechId.mivezo:
                                        case KeyTechId.mivezo_em:
                                            if (key.bytes.Length != 4) throw new InvalidOperationException("import hlasi mivezo, ale nedodava 4 bajty?!");
                                            normalizedkey = key.bytes;
                                            break;
                                        case KeyTechId.fullmifare:
                                            try
                                            {
                                                // A failure to convert the mifare bytes is logged
                                                // and skipped by this inner catch, so the outer
                                                // catch is not reached for it.
                                                normalizedkey = CsbehereDbContext.GetMIVEZOCodeFromMifare(key.bytes).ToArray();
                                            }
                                            catch (Exception ex)
                                            {
                                                log.AddMessage($"Osobě {r.Item2.LastName} {r.Item2.FirstName} nebude importován čip {key.name}: {ex.Message}");
                                                skippedkeys.Add((r.Item2, i));
                                                continue;
                                            }
                                            break;
                                        default:
                                            throw new InvalidOperationException("neznama technologie cipu");
                                    }
                                    // A form that is not 4 bytes throws into the outer catch,
                                    // which skips the key.
                                    if (normalizedkey.Length != 4) throw new InvalidOperationException("nepodarilo se ziskat mivezo bajty");
                                    // As in the wiegand26 pass, the key seen first keeps the code,
                                    // and later keys that collide with it are skipped.
                                    if (visemkeysown.TryGetValue(normalizedkey, out var conflict))
                                    {
                                        log.AddMessage($"Osobě {r.Item2.LastName} {r.Item2.FirstName} nebude importován čip {BitConverter.ToString(key.bytes)}, neboť není pro mivezo kódovaní rozlišitelný od čipu {BitConverter.ToString(conflict.Item2)} osoby {conflict.Item1.LastName} {conflict.Item1.FirstName}.");
                                        skippedkeys.Add((r.Item2, i));
                                    }
                                    else
                                        visemkeysown.Add(normalizedkey, (r.Item2, key.bytes));
                                }
                                catch (Exception ex)
                                {
                                    log.AddMessage($"Osobě {r.Item2.LastName} {r.Item2.FirstName} nebude importován čip {key.name}: {ex.Message}");
                                    skippedkeys.Add((r.Item2, i));
                                    continue;
                                }
                            }
                        }
                    }
                }

                // Summary counters: added counts new persons, saved counts existing persons that
                // changed, unchanged counts the rest.
                var saved = 0;
                var unchanged = 0;
                var added = 0;

                // New persons are collected here and added to the context only after the loop,
                // just before SaveChanges.
                var newpeople = new List<JalnoTro.person>();

                foreach (var rr in result)
                {
                    var existingperson = rr.Item3;
                    var importedperson = rr.Item2;
                    JalnoTro.person curperson;
                    bool courseReallyChanged = false;
                    // A new person gets an empty nick and empty password fields, the record ID as
                    // main external number, and the team chosen earlier. An existing person's team
                    // is replaced only when it was forced and differs.
                    if (existingperson == null)
                    {
                        curperson = new JalnoTro.person() { nick = "", passwordsalt = "", passwordhash = new byte[0], mainexternalnr = importedperson.ID, team = rr.Item4 };
                        newpeople.Add(curperson);
                    }
                    else
                    {
                        curperson = existingperson;
                        if (rr.Item5)
                        {
                            if (curperson.team != rr.Item4)
                            {
                                curperson.team = rr.Item4;
                                // This flag marks a team change; the log reports it as a change of
                                // category.
                                courseReallyChanged = true;
                            }
                        }
                    }
                    bool nameReallyChanged = false;
                    if (Options.ImportName.Value)
                    {
                        // A null or empty imported name is written as an empty string.
                        var firstname = string.IsNullOrEmpty(importedperson.FirstName) ? string.Empty : importedperson.FirstName;
                        var lastname = string.IsNullOrEmpty(importedperson.LastName) ? string.Empty : importedperson.LastName;
                        if (curperson.firstname != firstname || curperson.lastname != lastname)
                        {
                            nameReallyChanged = true;
                            curperson.firstname = firstname;
                            curperson.lastname = lastname;
                        }
                    }
                    bool coursechanged = false;
                    JalnoTro.persongroup oldpersongroup = null;
                    if (Options.ImportCourse.Value)
                    {
                        // Groups are compared by id, and null differs from any group. With
                        // ImportCourse on, a null resolved group therefore clears the group an
                        // existing person already has.
                        if (curperson.persongroup?.persongroupid != rr.Item6?.persongroupid)
                        {
                            coursechanged = true;
                            oldpersongroup = curperson.persongroup;
                            curperson.persongroup = rr.Item6;
                        }
                    }
                    var newresult = new List<(string, JalnoTro.person)>();
                    var createdresult = new List<string>();
                    if (Options.ImportChip.Value)
                    {
                        {
                            for (int i = 0; i < rr.Item2.Keys.Length; i++)
                            {
                                // Keys skipped by the collision checks are left out; every other
                                // key is looked up among stored keys by technology and bytes.
                                if (!skippedkeys.Contains((rr.Item2, i)))
                                {
                                    var onekey = rr.Item2.Keys[i];
                                    var foundpersonkey = JalnoTro.personkey.FindPersonKey(db, db.personkeys, onekey.keytechid, onekey.bytes);
                                    if (foundpersonkey != null)
                                    {
                                        // A stored key held by another person, or by no one, moves
                                        // to this person and takes the imported name, and
                                        // newresult records the previous owner for the log. A key
                                        // already on this person stays where it is, and
                                        // PreciseInfos runs for every key found.
                                        if (foundpersonkey.person != curperson)
                                        {
                                            newresult.Add((onekey.name, foundpersonkey.person));
                                            foundpersonkey.person = curperson;
                                            foundpersonkey.name = onekey.name;
                                        }
                                        foundpersonkey.PreciseInfos(onekey.keytechid, onekey.bytes);
                                    }
                                    else
                                    {
                                        // When no stored key matches, a new key is built from the
                                        // technology and bytes and attached to the person.
                                        var newpersonkey = new JalnoTro.personkey() { name = onekey.name };
                                        newpersonkey.SetData(onekey.keytechid, onekey.bytes);
                                        curperson.personkeys.Add(newpersonkey);
                                        createdresult.Add(onekey.name);
                                    }
                                }
                            }
                        }
                    }
                    var logBuilder = new StringBuilder();
                    // changed picks the log verb for existing persons only; a new person is always
                    // reported as added.
                    var changed = nameReallyChanged || coursechanged || newresult.Any() || createdresult.Any() || courseReallyChanged;

                    if (existingperson == null)
                    {
                        logBuilder.Append("Přidán ");
                        added++;
                    }
                    else if (changed)
                    {
                        logBuilder.Append("Změněn ");
                        saved++;
                    }
                    else
                    {
                        logBuilder.Append("Nezměněn ");
                        unchanged++;
                    }

                    logBuilder.Append($"záznam {curperson.firstnamelastname} ({curperson.mainexternalnr})");
                    if (nameReallyChanged)
                    {
                        if (existingperson != null)
                            logBuilder.Append($", změněna jména");
                    }

                    // When the new group is null, oldpersongroup is non-null, because the two ids
                    // differed.
                    if (coursechanged)
                    {
                        if (curperson.persongroup != null)
                            logBuilder.Append($", zařazen/a do třídy {curperson.persongroup.name}");
                        else
                            logBuilder.Append($", vyřazen/a ze třídy {oldpersongroup.name}");
                    }

                    // A previous owner of null yields the wording for an unassigned card.
                    foreach (var k in newresult)
                    {
                        logBuilder.Append($", předána{((k.Item2 == null) ? " nepřiřazená" : "")} karta {k.Item1}");
                        if (k.Item2 != null)
                            logBuilder.Append($" osoby {k.Item2.firstnamelastname ?? "???"} ({k.Item2.mainexternalnr ?? "???"})");
                    }
                    // Only the first new key is named in the log, because the loop breaks after
                    // one pass.
                    foreach (var k in createdresult)
                    {
                        logBuilder.Append($", přidána karta {k}");
                        break;
                    }
                    if (courseReallyChanged)
                    {
                        logBuilder.Append($", zařazen/a do kategorie {curperson.team.name}");
                    }
                    // Records beyond the representative count as skipped duplicates, so a group of
                    // 3 adds 2.
                    if (rr.Item1.Count() > 1)
                    {
                        logBuilder.Append($", přeskočeno ({rr.Item1.Count() - 1}) duplicitních záznamů");
                        skipped += rr.Item1.Count() - 1;
                    }
                    log.AddMessage(logBuilder.ToString());
                }
                // After the fixed word, the summary lists only the counts that are not zero;
                // set-aside records appear in none of them.
                log.Summary = "Celkem";
                if (added > 0)
                    log.Summary += $" přidáno: {added}";
                if (saved > 0)
                    log.Summary += $" změněno: {saved}";
                if (unchanged > 0)
                    log.Summary += $" beze změny: {unchanged}";
                if (skipped > 0)
                    log.Summary += $" přeskočeno: {skipped}";


                // One SaveChanges call writes the new persons, updates, new groups, aliases and
                // keys together.
                db.persons.AddRange(newpeople);
                db.SaveChanges();
            }
            return log;
        }

        /// <summary>
        /// Processes records one at a time in input order, each looked up by its own ID, with no
        /// grouping, duplicate or chip collision checks. A later record with the same ID updates
        /// the person created or changed by an earlier one. removeoldkeys clears a person's keys
        /// before the imported ones are applied.
        /// </summary>
        public static ImportLog ImportPeopleSequentially(IEnumerable<IPerson> importedPeople, ImportOptions Options, MissingCourseHandlingStrategy MissingCourseHandlingStrategy, bool interactive, bool removeoldkeys)
        {
            if (importedPeople == null) throw new ArgumentNullException(nameof(importedPeople));
            if (Options == null) throw new ArgumentNullException(nameof(Options));

            var log = new ImportLog();
            if (importedPeople.Count() == 0)
            {
                log.Summary = "Žádné osoby k importování";
                return log;
            }

            using (var db = new CsbehereDbContext())
            {
                int skipped = 0;

                // Serves as the same alias cache as in ImportPeople; Create adds to it, so
                // repeated group text makes only one group.
                var groupaliases = db.persongroupaliases.ToDictionary(pga => pga.alias, pga => pga.persongroup);

                var intermediateresult = new List<(IPerson, JalnoTro.persongroup)>();
                foreach (var importedperson in importedPeople)
                {
                    // Resolves groups first, before any person lookup. There is no fallback group
                    // here, and Skip counts only the one record.
                    if (Options.ImportCourse == true && !string.IsNullOrEmpty(importedperson.Group))
                    {
                        if (groupaliases.TryGetValue(importedperson.Group, out var pg))
                        {
                            intermediateresult.Add((importedperson, pg));
                            continue;
                        }
                        else
                        {
                            if (MissingCourseHandlingStrategy == MissingCourseHandlingStrategy.Create)
                            {
                                var missinggroup = db.persongroups.Add(new JalnoTro.persongroup() { name = importedperson.Group });
                                missinggroup.persongroupaliases.Add(new JalnoTro.persongroupalias() { alias = importedperson.Group, persongroup = missinggroup });
                                groupaliases[importedperson.Group] = missinggroup;
                                intermediateresult.Add((importedperson, missinggroup));
                                continue;
                            }
                            else if (MissingCourseHandlingStrategy == MissingCourseHandlingStrategy.Skip)
                            {
                                log.AddMessage($"Přeskočen záznam {importedperson.FirstName} {importedperson.LastName} ({importedperson.ID}) - neznámá třída '{importedperson.Group}'");
                                skipped++;
                                continue;
                            }
                            else if (MissingCourseHandlingStrategy == MissingCourseHandlingStrategy.Stop)
                            {
                                // Stop returns before SaveChanges, so nothing is written.
                                log.AddMessage($"Import přerušen, žádné změny neprovedeny: {importedperson.FirstName} {importedperson.LastName} ({importedperson.ID}) - neznámá třída '{importedperson.Group}'");
                                return log;
                            }
                            else
                                throw new Exception("unknown strategy");
                        }
                    }
                    else
                        intermediateresult.Add((importedperson, null));
                }



                {
                    // Builds the same number-to-person map as ImportPeople, and it throws the same
                    // way when a number occurs twice.
                    var mainexternalnrpersonpairs = from p in db.persons where p.mainexternalnr != null select new { id = p.mainexternalnr, person = p };
                    var alternateexternalnrpersonpairs = from pan in db.personalternatenrs select new { id = pan.alternatenr, person = pan.person };
                    var peoplebyid = mainexternalnrpersonpairs.Concat(alternateexternalnrpersonpairs).ToDictionary(i => i.id, i => i.person);


                    var result = new List<(IPerson, JalnoTro.persongroup)>();
                    var missingcoursetotal = new List<(IPerson, JalnoTro.team)>();
                    var teamIdMap = db.teams.ToDictionary(t => t.teamid);
                    foreach (var ir in intermediateresult)
                    {
                        peoplebyid.TryGetValue(ir.Item1.ID, out var existingperson);
                        // The team comes straight from TeamId, and an id missing from the teams
                        // table throws KeyNotFoundException and ends the import unsaved.
                        var team = teamIdMap[ir.Item1.TeamId];
                        // Applies the same required-group rule as ImportPeople, except that the
                        // existing person is found by the record's own ID.
                        if (team.requiresgroup && ((Options.ImportCourse.Value && ir.Item2 == null) || (!Options.ImportCourse.Value && (existingperson == null || existingperson.persongroup == null))))
                        {
                            missingcoursetotal.Add((ir.Item1, team));
                            continue;
                        }
                        result.Add((ir.Item1, ir.Item2));
                    }
                    // Handles the prompt exactly as in ImportPeople: OK goes on without the
                    // set-aside records, Cancel returns without saving.
                    if (missingcoursetotal.Any() && interactive)
                    {
                        var f = missingcoursetotal.First();
                        if (Options.ImportCourse.Value)
                        {
                            if (System.Windows.MessageBox.Show($"Některé záznamy v importních datech nemají vyplněnou třídu, přestože je třída povinná pro vybranou kategorii '{f.Item2.name}'. Přeskočit tyto záznamy?", "Pole třída je povinné", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                            {
                                log.AddMessage($"Import ukončen: {f.Item1.FirstName} {f.Item1.LastName} ({f.Item1.ID}) - chybí třída!");
                                return log;
                            }
                        }
                        else
                        if (System.Windows.MessageBox.Show($"Některé záznamy v databázi nemají vyplněnou třídu, přestože je třída povinná pro vybranou kategorii '{f.Item2.name}'. Přeskočit tyto záznamy?", "Pole třída je povinné", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                        {
                            log.AddMessage($"Import ukončen: {f.Item1.FirstName} {f.Item1.LastName} ({f.Item1.ID}) - chybí třída!");
                            return log;
                        }
                    }


                    var saved = 0;
                    var unchanged = 0;
                    var added = 0;

                    var newpeople = new List<JalnoTro.person>();
                    // Loads every stored key into the context, so FindPersonKeyLocal can search
                    // db.personkeys.Local with no query per key.
                    db.personkeys.Load(); //pro budouci efektivitu

                    foreach (var rr in result)
                    {
                        var importedperson = rr.Item1;
                        // Looks the person up again here, because peoplebyid grows inside this
                        // loop.
                        peoplebyid.TryGetValue(importedperson.ID, out var existingperson);
                        JalnoTro.person curperson;
                        bool courseReallyChanged = false;
                        if (existingperson == null)
                        {
                            // An UpdateOnly record with an unknown ID is logged and left out, and
                            // it is counted neither as skipped nor as added.
                            if (importedperson.UpdateOnly)
                            {
                                log.AddMessage($"Přeskočen záznam {importedperson.FirstName} {importedperson.LastName}");
                                continue;
                            }
                            curperson = new JalnoTro.person() { nick = "", passwordsalt = "", passwordhash = new byte[0], mainexternalnr = rr.Item1.ID, team = teamIdMap[rr.Item1.TeamId] };
                            newpeople.Add(curperson);
                            // Registers the new person under its ID, so a later record with the
                            // same ID updates it instead of creating a second person.
                            peoplebyid.Add(importedperson.ID, curperson);
                        }
                        else
                        {
                            curperson = existingperson;
                            // Replaces the team only when the record forces it and the team id
                            // differs from the current one.
                            if (importedperson.ForceTeam && curperson.team.teamid != importedperson.TeamId)
                            {
                                curperson.team = teamIdMap[importedperson.TeamId];
                                courseReallyChanged = true;
                            }
                        }
                        bool nameReallyChanged = false;
                        if (Options.ImportName.Value)
                        {
                            var firstname = string.IsNullOrEmpty(importedperson.FirstName) ? string.Empty : importedperson.FirstName;
                            var lastname = string.IsNullOrEmpty(importedperson.LastName) ? string.Empty : importedperson.LastName;
                            if (curperson.firstname != firstname || curperson.lastname != lastname)
                            {
                                nameReallyChanged = true;
                                curperson.firstname = firstname;
                                curperson.lastname = lastname;
                            }
                        }
                        bool coursechanged = false;
                        JalnoTro.persongroup oldpersongroup = null;
                        if (Options.ImportCourse.Value)
                        {
                            if (curperson.persongroup?.persongroupid != rr.Item2?.persongroupid)
                            {
                                coursechanged = true;
                                oldpersongroup = curperson.persongroup;
                                curperson.persongroup = rr.Item2;
                            }
                        }
                        var newresult = new List<(string, JalnoTro.person)>();
                        var createdresult = new List<string>();
                        if (Options.ImportChip.Value)
                        {
                            // When removeoldkeys is set, every key is taken off the person's
                            // collection before the imported keys are matched.
                            if (removeoldkeys)
                                foreach (var item in curperson.personkeys.ToList())
                                    curperson.personkeys.Remove(item);
                            {
                                foreach (var onekey in importedperson.Keys)
                                {
                                    JalnoTro.personkey foundpersonkey;
                                    try
                                    {
                                        // A lookup failure is rethrown as an ApplicationException
                                        // naming the record; it ends the whole import before
                                        // SaveChanges.
                                        foundpersonkey = JalnoTro.personkey.FindPersonKeyLocal(db, db.personkeys.Local, onekey.keytechid, onekey.bytes);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new ApplicationException($"Problém při importu čipu uživatele {importedperson.LastName} {importedperson.FirstName}: {ex.Message}", ex);
                                    }
                                    if (foundpersonkey != null)
                                    {
                                        if (foundpersonkey.person != curperson)
                                        {
                                            newresult.Add((onekey.name, foundpersonkey.person));
                                            foundpersonkey.person = curperson;
                                            foundpersonkey.name = onekey.name;
                                        }
                                        foundpersonkey.PreciseInfos(onekey.keytechid, onekey.bytes);
                                    }
                                    else
                                    {
                                        var newpersonkey = new JalnoTro.personkey() { name = onekey.name };
                                        newpersonkey.SetData(onekey.keytechid, onekey.bytes);
                                        curperson.personkeys.Add(newpersonkey);
                                        // Adding the key to db.personkeys puts it into Local, so a
                                        // later record with the same chip finds it and moves it
                                        // instead of creating another.
                                        db.personkeys.Add(newpersonkey);
                                        createdresult.Add(onekey.name);
                                    }
                                }
                            }
                        }
                        var logBuilder = new StringBuilder();
                        // As in ImportPeople, changed picks the log verb only for existing
                        // persons.
                        var changed = nameReallyChanged || coursechanged || newresult.Any() || createdresult.Any() || courseReallyChanged;

                        if (existingperson == null)
                        {
                            logBuilder.Append("Přidán ");
                            added++;
                        }
                        else if (changed)
                        {
                            logBuilder.Append("Změněn ");
                            saved++;
                        }
                        else
                        {
                            logBuilder.Append("Nezměněn ");
                            unchanged++;
                        }

                        logBuilder.Append($"záznam {curperson.firstnamelastname} ({curperson.mainexternalnr})");
                        if (nameReallyChanged)
                        {
                            if (existingperson != null)
                                logBuilder.Append($", změněna jména");
                        }

                        if (coursechanged)
                        {
                            if (curperson.persongroup != null)
                                logBuilder.Append($", zařazen/a do třídy {curperson.persongroup.name}");
                            else
                                logBuilder.Append($", vyřazen/a ze třídy {oldpersongroup.name}");
                        }

                        foreach (var k in newresult)
                        {
                            logBuilder.Append($", předána{((k.Item2 == null) ? " nepřiřazená" : "")} karta {k.Item1}");
                            if (k.Item2 != null)
                                logBuilder.Append($" osoby {k.Item2.firstnamelastname ?? "???"} ({k.Item2.mainexternalnr ?? "???"})");
                        }
                        // As in ImportPeople, only the first new key is named in the log.
                        foreach (var k in createdresult)
                        {
                            logBuilder.Append($", přidána karta {k}");
                            break;
                        }
                        if (courseReallyChanged)
                        {
                            logBuilder.Append($", zařazen/a do kategorie {curperson.team.name}");
                        }
                        log.AddMessage(logBuilder.ToString());
                    }

                    // The summary lists non-zero counts as in ImportPeople; neither UpdateOnly
                    // skips nor set-aside records are counted.
                    log.Summary = "Celkem";
                    if (added > 0)
                        log.Summary += $" přidáno: {added}";
                    if (saved > 0)
                        log.Summary += $" změněno: {saved}";
                    if (unchanged > 0)
                        log.Summary += $" beze změny: {unchanged}";
                    if (skipped > 0)
                        log.Summary += $" přeskočeno: {skipped}";


                    // One SaveChanges call writes every person, group, alias and key change from
                    // this run together.
                    db.persons.AddRange(newpeople);
                    db.SaveChanges();
                }
            }
            return log;
        }
    }
}
