/*
 * Wraps an HttpClient that is preset with a JSON Accept header and Basic credentials, and makes
 * two calls: downloading students and staff as Person records, and posting passage records. For
 * the upload, PrepareAndUploadPresence first rewrites each authentication's type and ID, then
 * UploadPresence posts them. Only after a success status does UploadPresence store an
 * authenticationexport row that links the sent authentications. The instance owns the client and
 * releases it in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using JalnoTro;
using ImportExportLib.Bakalari.EntityTypes;
using ImportExportLib.Bakalari.Messages;
using Newtonsoft.Json;

namespace ImportExportLib.Bakalari
{
    public class BakalariContext : IDisposable
    {
        /// <summary>
        /// The credentials are login:password in ASCII, then Base64; e.g. login a and password b
        /// give the header value YTpi. Non-ASCII characters become '?'. Relative paths such as
        /// common/students resolve against BaseAddress, so without a trailing slash in url the last
        /// path segment is replaced.
        /// </summary>
        private static HttpClient BuildHttpClient(string url, string login, string password)
        {
            var http = new HttpClient { BaseAddress = new Uri(url) };
            var loginData = Encoding.ASCII.GetBytes(login + ":" + password);
            http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(loginData));
            return http;
        }

        private readonly HttpClient _http;

        public BakalariContext(string url, string login, string password)
        {
            _http = BuildHttpClient(url, login, password);
        }

        /// <summary>
        /// Both GETs block on .Result. fieldwithchip is appended unescaped as the Fields parameter
        /// so that the extra item comes back in ExtraItems. Each person gets a team, a type letter
        /// (Z for students, U for staff), the chip format and the chip field name, which
        /// Person.Keys reads later.
        /// </summary>
        public IEnumerable<Person> LoadPeople(team studentsTeam, team staffTeam, ChipImportFormat chipimportformat, string fieldwithchip, team discardedTeam)
        {
            var studentsJson = _http.GetStringAsync("common/students?Fields=" + fieldwithchip).Result;
            var staffJson = _http.GetStringAsync("common/staff?Fields=" + fieldwithchip).Result;

            var students = JsonConvert.DeserializeObject<StudentsReply>(studentsJson);
            foreach (var student in students.Students)
            {
                // Deleted people are moved to discardedTeam with ForceTeam set only when a
                // discarded team is given; otherwise they join the regular team like everyone
                // else.
                if (discardedTeam != null && student.Deleted)
                {
                    student.TeamId = discardedTeam.teamid;
                    student.ForceTeam = true;
                }
                else
                    student.TeamId = studentsTeam.teamid;
                student.PersonType = "Z";
                student.PersonChipFormat = chipimportformat;
                student.FieldWithChip = fieldwithchip;
            }

            var staff = JsonConvert.DeserializeObject<StaffReply>(staffJson);
            foreach (var staffOne in staff.Staff)
            {
                if (discardedTeam != null && staffOne.Deleted)
                {
                    staffOne.TeamId = discardedTeam.teamid;
                    staffOne.ForceTeam = true;
                } else
                    staffOne.TeamId = staffTeam.teamid;
                staffOne.PersonType = "U";
                staffOne.PersonChipFormat = chipimportformat;
                staffOne.FieldWithChip = fieldwithchip;
            }

            // The returned list holds students first, then staff.
            return students.Students.Concat(staff.Staff).ToList();
        }

        /// <summary>
        /// With ExportIdsInclusiveFirstChar set, the full PersonID is sent and the type is always
        /// Z. Otherwise the first character is split off as the type; e.g. PersonID U123 becomes
        /// type U and ID 123. This changes the passed objects, and an empty PersonID makes
        /// Substring throw.
        /// </summary>
        public async Task<string> PrepareAndUploadPresence(BakalariCtx bakalarictx, IEnumerable<IAuthentication> authentications, int? initedByPersonID = default)
        {
            foreach (var a in authentications)
                if (bakalarictx.ExportIdsInclusiveFirstChar)
                {
                    a.PersonType = "Z";
                }
                else
                {
                    a.PersonType = a.PersonID.Substring(0, 1);
                    a.PersonID = a.PersonID.Substring(1);
                }
            return await UploadPresence(authentications, initedByPersonID);
        }

        public async Task<string> UploadPresence(IEnumerable<IAuthentication> authentications, int? initedByPersonID = default)
        {
            using var ctx = new CsbehereDbContext();

            // Each authentication is wrapped in a Presence, whose properties are read during
            // serialization.
            var request = new WritePresenceRequest { Data = authentications.Select(a => new Presence(a)).ToList() };
            var json = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            // Drops the charset parameter, so Content-Type is sent as bare application/json.
            json.Headers.ContentType.CharSet = null;
            // ConfigureAwait(false) lets the continuation run without returning to the caller's
            // synchronization context; the callers shown block on .Result.
            var postTask = _http.PostAsync("access/new-passages", json).ConfigureAwait(false);
            var response = await postTask;
            var textTask = response.Content.ReadAsStringAsync();
            // On a non-success status the body becomes the exception message, and no export row is
            // written.
            if (!response.IsSuccessStatusCode)
                throw new Exception(textTask.Result);

            // Matches stored authentication rows by the IDs that were sent. personid is null when
            // no initiator is given, as in the export job.
            var exporter = new authenticationexport
            {
                authentications = ctx.authentications.Join(authentications.Select(au => au.AuthenticationID), a => a.authenticationid, ea => ea, (a, ea) => a).ToList(),
                exportdate = DateTime.Now,
                personid = initedByPersonID
            };

            ctx.authenticationexports.Add(exporter);
            ctx.SaveChanges();

            // The result is the response body text.
            return await textTask;
        }

        public void Dispose()
        {
            _http.Dispose();
        }
    }
}
