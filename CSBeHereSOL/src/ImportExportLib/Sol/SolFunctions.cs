/*
 * Reads people from a SOAP person-export service, imports them into the local database, and sends
 * recorded passages back to the same service. ReadPersons turns the service's XML into
 * SOLPersonDTO records. CreatePersongroupMap collects their class names so that a caller can map
 * each class to a person group. ImportPeople uses the records and that map to add or update
 * persons, teams, groups and chip keys in one CsbehereDbContext, which it saves once at the end.
 * ExportAuthentications first checks the connection settings with EnsureConnectionInformation,
 * then serializes unexported authentications, sends them, and records the sent rows as an export
 * batch.
 */
using JalnoTro;
using CSBeHereReports;
using CSBeHereReports.Reports;
using MilaLio;
using CSBeHereSOL.SolServiceReference;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ImportExportLib.Sol
{
    public static class SolFunctions
    {
        /// <summary>
        /// Fails with a user-facing message when the URL, user or password is null; empty strings
        /// still pass this check.
        /// </summary>
        public static (bool success, string message) EnsureConnectionInformation(SolDBCtx soldbctx)
        {
            if (soldbctx.APIURL == null || soldbctx.APIUser == null || soldbctx.APIPassword == null)
            {
                return (false, "Nebyla specifikována všechna potřebná nastavení k provedení této akce.");
            }
            return (true, null);
        }

        /// <summary>
        /// Calls ExportSeznamOsob with the stored credentials and parses the returned string as XML
        /// in the given namespace. When ImportPresenceOnly is set, OSOBA elements with a missing or
        /// empty KATEG_DOCH are dropped. Every field is trimmed, and a missing element becomes
        /// null. Only records that have an OSOBA_ID and whose BLOKACE is exactly "N" are kept, so a
        /// record without a BLOKACE element is excluded too.
        /// </summary>
        public static IEnumerable<SOLPersonDTO> ReadPersons(SolDBCtx soldbctx)
        {
            EndpointAddress endpoint = new EndpointAddress(soldbctx.APIURL);
            BasicHttpsBinding binding = new BasicHttpsBinding();
            binding.Security = new BasicHttpsSecurity() { Mode = BasicHttpsSecurityMode.Transport };
            // The whole person list comes back as one message, so the receive limit is raised to
            // the largest value an int allows.
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            using (SOLServiceSoapClient client = new SOLServiceSoapClient(binding, endpoint))
            {
                XDocument doc = XDocument.Parse(client.ExportSeznamOsob(soldbctx.APIUser, soldbctx.APIPassword));
                XNamespace ns = @"http://tempuri.org/DSExportOsoby.xsd";
                // ToList makes the result a list, so callers that enumerate it more than once do
                // not run the XML query again.
                return doc.Descendants(ns + @"OSOBA")
                .Where(p => !soldbctx.ImportPresenceOnly || !string.IsNullOrEmpty(p.Element(ns + @"KATEG_DOCH")?.Value))
                    .Select(p =>
                        new SOLPersonDTO
                        {
                            JMENO = p.Element(ns + @"JMENO")?.Value?.Trim(),
                            PRIJMENI = p.Element(ns + @"PRIJMENI")?.Value?.Trim(),
                            TRIDA = p.Element(ns + @"TRIDA")?.Value?.Trim(),
                            KARTA = p.Element(ns + @"KARTA")?.Value?.Trim(),
                            KATEG_DOCH = p.Element(ns + @"KATEG_DOCH")?.Value?.Trim(),
                            BLOKACE = p.Element(ns + @"BLOKACE")?.Value?.Trim(),
                            OSOBA_ID = p.Element(ns + @"OSOBA_ID")?.Value?.Trim(),
                            OSOBA_TYP = p.Element(ns + @"OSOBA_TYP")?.Value?.Trim(),
                        })
                        .Where(p => p.OSOBA_ID != null && p.BLOKACE == "N")
                        .ToList();
            }
        }

        public static CoursePersongroupMapVM CreatePersongroupMap(IEnumerable<SOLPersonDTO> parsed)
        {
            // Takes the distinct non-empty TRIDA values; for example, records with TRIDA "1.A",
            // "1.A", "" and null give the set {"1.A"}. ImportPeople looks up each non-empty TRIDA
            // with the indexer of a dictionary built from this map's Mapping, so a class missing
            // there makes that record fail and be counted as an error.
            return new CoursePersongroupMapVM(new HashSet<string>(parsed.Where(p => !string.IsNullOrEmpty(p.TRIDA)).Select(p => p.TRIDA)));
        }

        /// <summary>
        /// Holds the outcome of one import step for a person, and for chips the previous owner of a
        /// key that was moved.
        /// </summary>
        private class ImportResult
        {
            [Flags]
            public enum ResultType { NoChange = 0b00, Changed = 0b01, Added = 0b11, Error = 0b100 }
            public ResultType Result { get; set; }
            public person Victim { get; set; }
        }

        /// <summary>
        /// Flags Changed when either the first name or the last name differs from the import, then
        /// stores null or empty imported names as empty strings.
        /// </summary>
        private static void ImportNameProc(out ImportResult result, CsbehereDbContext ctx, person person, SOLPersonDTO importedPerson)
        {
            result = new ImportResult();
            if (person.firstname != importedPerson.JMENO || person.lastname != importedPerson.PRIJMENI)
            {
                result.Result |= ImportResult.ResultType.Changed;
            }
            person.firstname = string.IsNullOrEmpty(importedPerson.JMENO) ? string.Empty : importedPerson.JMENO;
            person.lastname = string.IsNullOrEmpty(importedPerson.PRIJMENI) ? string.Empty : importedPerson.PRIJMENI;
        }

        /// <summary>
        /// Compares group ids through null-conditionals, so null against null counts as no change,
        /// while moving into, out of or between groups counts as Changed.
        /// </summary>
        private static void ImportCourseProc(out ImportResult result, CsbehereDbContext ctx, person person, persongroup persongroup)
        {
            result = new ImportResult();
            if (person.persongroup?.persongroupid != persongroup?.persongroupid)
            {
                result.Result |= ImportResult.ResultType.Changed;
            }
            person.persongroup = persongroup;
        }

        /// <summary>
        /// An empty KARTA leaves the keys alone and the result stays NoChange. Otherwise the card
        /// string is turned into key bytes for the configured format and looked up. A key held by
        /// another person is moved to this one and renamed, and its former owner, which may be
        /// null, is reported as Victim. A key already held by this person changes nothing. When no
        /// key is found, a new one is added (Added). Any exception sets Error and is rethrown, so
        /// ImportPeople's catch counts the record as an error.
        /// </summary>
        private static void ImportChipProc(out ImportResult result, CsbehereDbContext ctx, person person, SOLPersonDTO importedPerson, ChipImportFormat keytechid)
        {
            result = new ImportResult();
            try
            {
                if (string.IsNullOrEmpty(importedPerson.KARTA)) //neznamena chybu, na karte se smi i prazdny retezec
                {
                    return;
                }
                var kt = Import.GetKeyTechId(keytechid);
                byte[] keydata = Import.GetKeyBytes_EmptyAware(importedPerson.KARTA, keytechid);
                var pk = personkey.FindPersonKey(ctx, ctx.personkeys, kt, keydata);
                if (pk != null)
                {
                    // Entities come from the same context, so reference comparison is enough to
                    // tell whether the owner differs.
                    if (pk.person != person)
                    {
                        result.Result |= ImportResult.ResultType.Changed;
                        result.Victim = pk.person;
                        pk.person = person;
                        pk.name = importedPerson.KARTA;
                    }
                }
                else
                {
                    var newPersonKey = new personkey();
                    newPersonKey.name = importedPerson.KARTA;
                    newPersonKey.SetData(kt, keydata);
                    person.personkeys.Add(newPersonKey);
                    result.Result |= ImportResult.ResultType.Added;
                }
            }
            catch (Exception)
            {
                result.Result = ImportResult.ResultType.Error;
                throw;
            }
        }

        /// <summary>
        /// Decides whether duplicate records with the same effective ID can be accepted. Only name,
        /// surname, class and attendance category are compared, so duplicates that differ only in
        /// KARTA or OSOBA_TYP pass, and only the controlling record's card and type are used.
        /// </summary>
        private static bool ImportedPeopleEquals(SOLPersonDTO p1, SOLPersonDTO p2)
        {
            if (p1.JMENO != p2.JMENO) { return false; }
            if (p1.PRIJMENI != p2.PRIJMENI) { return false; }
            if (p1.TRIDA != p2.TRIDA) { return false; }
            if (p1.KATEG_DOCH != p2.KATEG_DOCH) { return false; }
            return true;
        }

        /// <summary>
        /// Builds the group map and the teams, indexes existing persons by mainexternalnr, and
        /// groups the imported records by effective ID. For each group it finds or creates the
        /// person, sets the team, runs the name, course and chip steps that are enabled, and logs
        /// the outcome. A failing record has its entity state reset and the loop goes on. Changes
        /// are saved once at the end, and a cancelled dialog returns before that save, so nothing
        /// is written. Success means no record errors.
        /// </summary>
        public static (bool success, BHReportBase report) ImportPeople(SolDBCtx soldbctx, IEnumerable<SOLPersonDTO> importedPeople, CoursePersongroupMapVM map, bool interactive)
        {
            if(importedPeople == null)
            {
                throw new ArgumentNullException(nameof(importedPeople));
            }
            LogReport log = new LogReport();
            log.Title = "Import osob ze systému Škola Online";
            using CsbehereDbContext ctx = new CsbehereDbContext();
            // Each class name maps to a persongroup fetched by this context, or to null when the
            // class is mapped to no group.
            Dictionary<string, persongroup> coursepersongroupmap = map.Mapping.ToDictionary(m => m.CourseName, m => m.Persongroup.Persongroup != null ? ctx.persongroups.Find(m.Persongroup.Persongroup.persongroupid) : null);
            // Single throws when a configured team does not exist, which stops the whole import
            // before any record is processed.
            team pupilsTeams = ctx.teams.Single(t => t.teamid == soldbctx.PupilsTeam.teamid);
            team teachersTeams = ctx.teams.Single(t => t.teamid == soldbctx.TeachersTeam.teamid);
            team othersTeams = ctx.teams.Single(t => t.teamid == soldbctx.OthersTeam.teamid);
            team ambigiousTeams = ctx.teams.Single(t => t.teamid == soldbctx.AmbiguousTeam.teamid);
            ctx.persongroups.Load();
            // ToDictionary throws if two persons share a mainexternalnr, which also stops the
            // import.
            var euiddictionary = ctx.persons.Where(p=>p.mainexternalnr != null).ToDictionary(p=>p.mainexternalnr, p=>p);
            ctx.personalternatenrs.Load();
            // Example: records with OSOBA_ID "100" and "200", where "200" is an alternate number
            // of the person whose mainexternalnr is "100", both end up in the group keyed "100".
            // SingleOrDefault throws if an alternate number is stored twice.
            var mapping = importedPeople.ToLookup(i => ctx.personalternatenrs.SingleOrDefault(pan=>pan.alternatenr == i.OSOBA_ID)?.person.mainexternalnr ?? i.OSOBA_ID); //pokud je OSOBA_ID alternativni, nahradit primarnim, pokud existuje, jinak zustava stejne
            int errors = 0, added = 0, changed = 0, nochange = 0, skipped = 0;
            // Null means the user has not been asked yet, and true means the user agreed to skip
            // records without a class, so the dialog appears at most once per run.
            bool? skipNullCourseConfirmed = null;
            ChipImportFormat keytechid = soldbctx.KeyTechId;
            foreach (var personsWithSameID in mapping)
            {
                // The controlling record is the one whose own ID equals the group key. A group
                // made only of alternate IDs has no such record, so all of its records are
                // skipped.
                var importedPerson = personsWithSameID.FirstOrDefault(pwsi => pwsi.OSOBA_ID == personsWithSameID.Key);
                if (importedPerson == null)
                {
                    foreach (var p in personsWithSameID)
                    {
                        log.AddMessage($"Přeskočen záznam {p.JMENO} {p.PRIJMENI} ({p.OSOBA_ID}) - řídící záznam ({personsWithSameID.Key}) nenalezen");
                        skipped++;
                    }
                    continue;
                }
                person person = null;
                person newPerson = null;
                try
                {
                    euiddictionary.TryGetValue(importedPerson.OSOBA_ID, out person); //если не нашли, возвращается null
                    var oldTeam = person?.team;
                    // A new person is added to the context at once with empty credentials, so
                    // every later skip path must detach it again. Its personid stays 0 until
                    // SaveChanges, and later steps rely on that.
                    newPerson = person ?? ctx.persons.Add(new person() { nick = "", passwordsalt = "", passwordhash = new byte[0], mainexternalnr = importedPerson.OSOBA_ID });
                    // Duplicates are only tolerated when name, surname, class and attendance
                    // category all match. Such a person keeps any team it already has, and only a
                    // person without one is put in the ambiguous team. If they differ, the whole
                    // group is skipped, and a new person already added to the context is taken
                    // out of it again.
                    if (personsWithSameID.Count() > 1)
                    {
                        if (personsWithSameID.All(p => ImportedPeopleEquals(p, importedPerson)))
                        {
                            if (newPerson.team == null)
                            {
                                newPerson.team = ambigiousTeams;
                            }
                        }
                        else
                        {
                            log.AddMessage($"Přeskočeno ({personsWithSameID.Count()}) chybných záznamů s ID {importedPerson.OSOBA_ID} (různé záznamy se stejným ID)");
                            skipped += personsWithSameID.Count();
                            if (person == null) ctx.Entry(newPerson).State = EntityState.Detached;
                            continue;
                        }
                    }
                    else
                    {
                        // "S" gives the pupils team, "U" the teachers team, and any other value,
                        // null included, the others team; an existing person's team is overwritten
                        // on every run.
                        switch (importedPerson.OSOBA_TYP)
                        {
                            case "S": newPerson.team = pupilsTeams; break;
                            case "U": newPerson.team = teachersTeams; break;
                            default: newPerson.team = othersTeams; break;
                        }
                    }

                    // Disabled steps keep NoChange and so add nothing to change detection or to
                    // the message.
                    ImportResult name = new ImportResult() { Result = ImportResult.ResultType.NoChange };
                    ImportResult course = new ImportResult() { Result = ImportResult.ResultType.NoChange };
                    ImportResult chip = new ImportResult() { Result = ImportResult.ResultType.NoChange };

                    if (soldbctx.ImportName)
                    {
                        ImportNameProc(out name, ctx, newPerson, importedPerson);
                    }
                    if (soldbctx.ImportCourse)
                    {
                        // A class that is missing from the map throws KeyNotFoundException here,
                        // which the catch below counts as an error.
                        var persongroup = string.IsNullOrEmpty(importedPerson.TRIDA) ? null : coursepersongroupmap[importedPerson.TRIDA];
                        // requiresgroup is read from the team that was just assigned above.
                        if (persongroup == null && newPerson.team.requiresgroup)
                        {
                            if(soldbctx.ObligatoryButEmptyPersonGroup != null)
                            {
                                persongroup = ctx.persongroups.Single(pg2 => pg2.persongroupid == soldbctx.ObligatoryButEmptyPersonGroup.persongroupid);
                            }
                            else
                            {
                                if (interactive && !skipNullCourseConfirmed.HasValue)
                                {
                                    // OK applies the skip to every later record in this run.
                                    // Cancel clears the log and returns before SaveChanges, so
                                    // changes from records already processed are not stored
                                    // either.
                                    if (MessageBox.Show("Některé záznamy nemají vyplněnou třídu přestože je třída povinná pro vybranou kategorii '" + newPerson.team.name + "', přeskočit tyto záznamy?", "Pole třída je povinné", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                                    {
                                        skipNullCourseConfirmed = true;
                                    }
                                    else
                                    {
                                        log.Clear();
                                        log.Summary = "Akce zrušena uživatelem, do databáze nebyly zaneseny žádné změny";
                                        return (false,log);
                                    }
                                }
                                // Without interaction, records that lack a required class are
                                // always skipped.
                                if (!interactive || skipNullCourseConfirmed == true)
                                {
                                    // A skipped record gets its previous team back, because the
                                    // team was already overwritten above. A new person keeps null
                                    // here and is taken out of the context again.
                                    newPerson.team = oldTeam;
                                    log.AddMessage("Přeskočen záznam " + newPerson.firstnamelastname + " (" + newPerson.mainexternalnr + ") - chybí pole třída");
                                    skipped++;
                                    if (person == null) ctx.Entry(newPerson).State = EntityState.Detached;
                                    continue;
                                }
                            }
                        }
                        // persongroup can still be null here when the team does not require a
                        // group, which removes the person from any group.
                        ImportCourseProc(out course, ctx, newPerson, persongroup);
                    }
                    if (soldbctx.ImportChip)
                    {
                        ImportChipProc(out chip, ctx, newPerson, importedPerson, keytechid);
                    }

                    StringBuilder message = new StringBuilder();
                    bool changeDetected = name.Result.HasFlag(ImportResult.ResultType.Changed) || course.Result.HasFlag(ImportResult.ResultType.Changed) || chip.Result.HasFlag(ImportResult.ResultType.Changed);
                    // A personid of 0 means the person has not been saved yet, so a new person
                    // counts as added whatever the step results were.
                    if (newPerson.personid == 0)
                    {
                        message.Append("Přidán ");
                        added++;
                    }
                    else if (changeDetected)
                    {
                        message.Append("Změněn ");
                        changed++;
                    }
                    else
                    {
                        message.Append("Nezměněn ");
                        nochange++;
                    }
                    message.Append("záznam " + newPerson.firstnamelastname + " (" + newPerson.mainexternalnr + ")");
                    // Suppressed for new persons, where naming is part of being added.
                    if (name.Result == ImportResult.ResultType.Changed && newPerson.personid != 0) message.Append($", změněna jména");
                    if (course.Result == ImportResult.ResultType.Changed) message.Append(newPerson.persongroup == null ? $", vyřazen/a ze třídy" : $", a zařazen do třídy {newPerson.persongroup.name}");
                    // The equality checks separate a moved key (Changed) from a newly created one
                    // (Added).
                    if (chip.Result == ImportResult.ResultType.Changed)
                    {
                        message.Append($", předána{(chip?.Victim == null ? " nepřiřazená" : "")} karta {importedPerson.KARTA}");
                        if (chip?.Victim != null)
                        {
                            message.Append($" osoby {chip.Victim?.firstnamelastname ?? "???"} ({chip.Victim?.mainexternalnr ?? "???"})");
                        }
                    }
                    else if (chip.Result == ImportResult.ResultType.Added)
                    {
                        message.Append($", přidána karta {importedPerson.KARTA}");
                    }
                    // For an accepted group of identical duplicates, one record is imported and
                    // the rest count as skipped; for example, 3 records give 1 imported and 2
                    // skipped.
                    if (personsWithSameID.Count() > 1)
                    {
                        message.Append($", přeskočeno ({personsWithSameID.Count() - 1}) duplicitních záznamů");
                        skipped += personsWithSameID.Count() - 1;
                    }
                    log.AddMessage(message.ToString());
                }
                catch (Exception ex)
                {
                    // An existing person is marked Unchanged so that the final SaveChanges does
                    // not treat it as modified, and a new one is detached so it is not inserted.
                    if (person != null)
                    {
                        ctx.Entry(person).State = EntityState.Unchanged;
                    }
                    else if (newPerson != null)
                    {
                        ctx.Entry(newPerson).State = EntityState.Detached;
                    }
                    errors++;
                    log.AddMessage("Chybný záznam " + importedPerson.JMENO + " " + importedPerson.PRIJMENI + " (" + importedPerson.OSOBA_ID + ") - neočekávaná výjimka: " + ex.Message);
                }
            }
            // Only counts above zero appear in the summary.
            log.Summary = "Celkem";
            if (added > 0) log.Summary += $" přidáno: {added}";
            if (changed > 0) log.Summary += $" změněno: {changed}";
            if (nochange > 0) log.Summary += $" beze změny: {nochange}";
            if (skipped > 0) log.Summary += $" přeskočeno: {skipped}";
            if (errors > 0) log.Summary += $" chybně: {errors}";
            // One SaveChanges covers the whole run; if it throws, the exception leaves this method
            // and no result is returned.
            ctx.SaveChanges();
            return (errors == 0, log);
        }

        /// <summary>
        /// Selects effauthentications that have a person and no export id, optionally limited to
        /// times strictly between from and to, joined to persons that have a mainexternalnr. Each
        /// row becomes a DTO with the person's external number, the time, entry set when toareaid
        /// is present, and the reader name. The batch is serialized without an XML declaration,
        /// sent, and linked to a new authenticationexport when the service reports stored rows. The
        /// message returned depends on the KOD result code.
        /// </summary>
        public static (bool, string) ExportAuthentications(SolDBCtx soldbctx, DateTime? from, DateTime? to, int? personid)
        {
            var (success, message) = EnsureConnectionInformation(soldbctx);
            if(!success)
            {
                return (false, message);
            }
            using CsbehereDbContext ctx = new CsbehereDbContext();
            var effAuthQuery = ctx.effauthentications.Where(a => a.personid != null && a.authenticationexportid == null);
            if (from != null)
            {
                // Both bounds are strict, so an authentication exactly at from or at to is left
                // out.
                effAuthQuery = effAuthQuery.Where(a => a.requesttime > from);
            }
            if (to != null)
            {
                effAuthQuery = effAuthQuery.Where(a => a.requesttime < to);
            }
            IQueryable<person> perQuery = ctx.persons.Where(per => per.mainexternalnr != null);
            var authWithPersons = effAuthQuery
                .Join(perQuery, a => a.personid, p => p.personid,
                (a, p) =>
                new
                {
                    auth = a,
                    authDTO = new SOLAuthenticationDTO()
                    {
                        ID = p.mainexternalnr,
                        dateTime = a.requesttime,
                        entry = a.toareaid.HasValue,
                        SNIMAC = a.authentdevice.name.Length <= 20 ? a.authentdevice.name : a.authentdevice.name.Substring(0, 20)
                    }
                }).ToList();
            XmlSerializer serialiser = new XmlSerializer(typeof(DSImportPrichodyOdchody));
            var odchody = new DSImportPrichodyOdchody()
            {
                Authentications = authWithPersons.Select(ad => ad.authDTO).ToArray()
            };
            // Nothing to send returns success before the service is called.
            if(!odchody.Authentications.Any())
            {
                return (true, "Žádné průchody k exportování");
            }
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Maps the service's namespace to the empty prefix, so elements carry it as their
            // default namespace.
            namespaces.Add(string.Empty, "http://tempuri.org/DSImportPrichodyOdchody.xsd");
            string xml = "";
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    serialiser.Serialize(writer, odchody, namespaces);
                    xml = sw.ToString();
                }
            }
            EndpointAddress endpoint = new EndpointAddress(soldbctx.APIURL);
            BasicHttpsBinding binding = new BasicHttpsBinding();
            binding.Security = new BasicHttpsSecurity() { Mode = BasicHttpsSecurityMode.Transport };
            DSImportPrichodyOdchodyResult response;
            using (SOLServiceSoapClient client = new SOLServiceSoapClient(binding, endpoint))
            {
                response = DSImportPrichodyOdchodyResult.FromXml(client.ImportPrichodyOdchody(xml, soldbctx.APIUser, soldbctx.APIPassword));
            }
            // The export batch is recorded when at least one row was stored, and it links every
            // authentication that was sent in this call.
            if (response != null && response.Result.ULOZENO > 0)
            {
                authenticationexport export;
                ctx.authenticationexports.Add(export =
                    new authenticationexport()
                    {
                        authentications = ctx.authentications
                        .Join(authWithPersons.Select(au => au.auth.authenticationid), a => a.authenticationid, ea => ea, (a, ea) => a)
                        .ToList(),
                        exportdate = DateTime.Now,
                        personid = personid
                    });
                ctx.SaveChanges();
            }

            // Any KOD other than "0" is reported as failure with counts; for example, ULOZENO 8
            // and NEULOZENO 2 give "2 of 10".
            if (response?.Result.KOD != "0")
            {
                return (false, $"Nepodařilo se exportovat {response.Result.NEULOZENO} z {response.Result.NEULOZENO + response.Result.ULOZENO} průchodů s chybovou zprávou: \n {response.Result.TEXT}");
            }
            else
            {
                return (true, $"Úspěšně exportováno {response.Result.ULOZENO} záznamů.");
            }
        }
    }
}
