/*
 * Runs the Bakalari integration against a local HTTP listener that records each request's path,
 * Authorization header and body and answers with JSON chosen by path. One test loads people and
 * checks the requests sent and how students, staff, deleted rows and chip values map to people.
 * The other posts two passages under both settings of the inclusive-first-char bit and checks the
 * JSON body the listener received. Each test disposes its listener, which ends the serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ImportExportLib;
using ImportExportLib.Bakalari;
using JalnoTro;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CSBeHere.Tests.ImportExport
{
    public class BakalariTests
    {
        /// <summary>A school-system stand-in on this machine: answers each request from a table by path.</summary>
        sealed class SchoolServer : IDisposable
        {
            /// <summary>
            /// One listener per test, closed in Dispose.
            /// </summary>
            readonly HttpListener listener = new HttpListener();
            public readonly string Url;
            /// <summary>
            /// Filled on the serving thread under a lock; the tests read it only after their calls
            /// have returned.
            /// </summary>
            public readonly List<(string path, string auth, string body)> Requests = new List<(string, string, string)>();

            public SchoolServer(Func<string, string> reply)
            {
                // Binding a TcpListener to port 0 lets the system pick a free port, which is
                // released again so HttpListener can take it.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                // HttpListener prefixes must end with a slash.
                Url = $"http://127.0.0.1:{port}/api/";
                listener.Prefixes.Add(Url);
                listener.Start();
                // Serves requests one at a time on a pool thread until the listener stops.
                Task.Run(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext c;
                        // GetContext throws once Dispose has closed the listener, and the loop
                        // ends there.
                        try { c = listener.GetContext(); } catch { return; }
                        // The recorded path is relative to /api/ and keeps its query, e.g.
                        // "common/students?Fields=MIVEZO_KARTA", so replies are chosen with
                        // StartsWith.
                        var path = c.Request.Url.PathAndQuery.Substring("/api/".Length);
                        lock (Requests) Requests.Add((path, c.Request.Headers["Authorization"], new StreamReader(c.Request.InputStream).ReadToEnd()));
                        var bytes = System.Text.Encoding.UTF8.GetBytes(reply(path));
                        c.Response.ContentType = "application/json";
                        c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        c.Response.Close();
                    }
                });
            }

            /// <summary>
            /// Closing makes the pending GetContext throw, so the background loop returns.
            /// </summary>
            public void Dispose() => listener.Close();
        }

        /// <summary>
        /// Student 17 carries chip value "258" in the MIVEZO_KARTA item; student 18 is deleted and
        /// has no extra items.
        /// </summary>
        const string Students = @"{""MessageType"":""Common.Students"",""Students"":[
            {""ID"":""17"",""FirstName"":""Jan"",""LastName"":""Novák"",""Deleted"":false,""ClassName"":""1.A"",""ExtraItems"":[{""Name"":""MIVEZO_KARTA"",""Value"":""258""}]},
            {""ID"":""18"",""FirstName"":""Ota"",""LastName"":""Pryč"",""Deleted"":true,""ClassName"":""4.D"",""ExtraItems"":[]}]}";
        /// <summary>
        /// The staff member shares ID 17 with a student and has a chip value that cannot be read in
        /// the chosen format.
        /// </summary>
        const string Staff = @"{""MessageType"":""Common.Staff"",""Staff"":[
            {""ID"":""17"",""FirstName"":""Eva"",""LastName"":""Malá"",""Deleted"":false,""ClassName"":null,""ExtraItems"":[{""Name"":""MIVEZO_KARTA"",""Value"":""not-a-chip""}]}]}";

        [Fact]
        public void StudentsAndStaffReplyMapsToPeople()
        {
            // Any path that is not the students list gets the staff reply.
            using (var server = new SchoolServer(path => path.StartsWith("common/students") ? Students : Staff))
            using (var bakalari = new BakalariContext(server.Url, "skola", "heslo"))
            {
                // The chip format the settings list offers as "MIVEZO EM".
                var format = BakalariAddin.BakalariIntegrationManagementVM.ChipImportFormats.Single(f => f.Value == "MIVEZO EM").Key;
                // From the assertions: students go to team 1, staff to team 2, and the deleted
                // student to team 9 with ForceTeam set.
                var people = bakalari.LoadPeople(new team { teamid = 1 }, new team { teamid = 2 }, format, "MIVEZO_KARTA", new team { teamid = 9 }).ToList();

                // Students are fetched before staff, each asking for the chip field by name in
                // Fields.
                Assert.Equal(new[] { "common/students?Fields=MIVEZO_KARTA", "common/staff?Fields=MIVEZO_KARTA" }, server.Requests.Select(r => r.path));
                // Basic auth: base64 of "user:password" in ASCII, sent on every request.
                Assert.All(server.Requests, r => Assert.Equal("Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("skola:heslo")), r.auth));
                // "Z" marks students and "U" staff; the same ID 17 appears for both; a null
                // ClassName gives a null Group.
                Assert.Equal(new[] { ("Z", "17", 1, false, "1.A"), ("Z", "18", 9, true, "4.D"), ("U", "17", 2, false, null) },
                    people.Select(p => (p.PersonType, p.ID, p.TeamId, p.ForceTeam, p.Group)));
                // 258 = 1 × 256 + 2, so the MIVEZO EM value becomes the big-endian bytes 0, 0, 1,
                // 2, with key technology VISEM.
                Assert.Equal(new byte[] { 0, 0, 1, 2 }, people[0].Keys.Single().bytes);
                Assert.Equal(KeyTechId.VISEM, people[0].Keys.Single().keytechid);
                Assert.Empty(people[1].Keys);
                Assert.Empty(people[2].Keys); // an unreadable chip gives no key, not an error
            }
        }

        [Theory]
        [InlineData(false, "U", "42")]
        [InlineData(true, "Z", "U42")]
        public void PassagesAreUploadedAsNewPassagesBeforeTheyAreMarkedExported(bool inclusiveFirstChar, string userType, string userId)
        {
            // Every path answers "{}", so the upload itself succeeds.
            using (var server = new SchoolServer(path => "{}"))
            using (var bakalari = new BakalariContext(server.Url, "skola", "heslo"))
            using (var db = new CsbehereDbContext())
            {
                // The setting is attached to the context rather than added, so nothing is queued
                // for insert.
                db.globalbits.Attach(new globalbit { globalbitid = "BakalariAddin.ExportIdsInclusiveFirstChar", bitvalue = inclusiveFirstChar });
                var passages = new IAuthentication[]
                {
                    new AuthDTO { AuthenticationID = 5, PersonID = "U42", Time = new DateTime(2024, 1, 5, 8, 30, 0), IsEntry = true, GatewayID = "Vrátnice" },
                    new AuthDTO { AuthenticationID = 6, PersonID = "U42", Time = new DateTime(2024, 1, 5, 15, 2, 9), IsEntry = false, GatewayID = "Softwarový přístup" }
                };

                // The post succeeds; recording the export then needs the database, which is absent here.
                Assert.ThrowsAny<Exception>(() => bakalari.PrepareAndUploadPresence(new BakalariCtx(db), passages).Wait());

                // The single request to access/new-passages carries the uploaded passages as JSON.
                var sent = JObject.Parse(server.Requests.Single(r => r.path == "access/new-passages").body);
                Assert.Equal("Access.NewPassages", (string)sent["MessageType"]);
                // With the bit off, "U42" splits into type "U" and ID "42"; with it on, the whole
                // ID stays and the type is "Z". 8:30:00 becomes "20240105083000", and an entry
                // gives Direction "1".
                Assert.Equal(new[] { "5", userId, userType, "20240105083000", "1", "Vrátnice", "1" }, Fields(sent["Data"][0]));
                // The exit gives Direction "0"; PresenceChange is "1" for both passages.
                Assert.Equal(new[] { "6", userId, userType, "20240105150209", "0", "Softwarový přístup", "1" }, Fields(sent["Data"][1]));
            }
        }

        /// <summary>
        /// Reads the seven checked fields of one passage as strings, in a fixed order, so rows
        /// compare as arrays.
        /// </summary>
        static string[] Fields(JToken p) =>
            new[] { "RecordID", "UserID", "UserType", "DateAndTime", "Direction", "GateWay", "PresenceChange" }.Select(n => (string)p[n]).ToArray();
    }
}
