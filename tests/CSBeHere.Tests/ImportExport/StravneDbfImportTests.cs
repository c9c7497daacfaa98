/*
 * Builds small dBase III files in the temp folder and runs the private DBF pass of two Stravne
 * import classes through reflection. Each pass opens the import's own transaction on the file,
 * reads the rows not yet imported, and writes the import marks back only on Commit, so a second
 * run shows whether the marks reached the file. The newer import takes six chip formats; the older
 * one takes a single format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ImportExportLib;
using ImportExportLib.Stravne;
using JalnoTro;
using Xunit;

namespace CSBeHere.Tests.ImportExport
{
    public class StravneDbfImportTests
    {
        /// <summary>
        /// Column order of every file; Row returns its values in this same order.
        /// </summary>
        static readonly string[] Cols = { "ID_C", "JMENO", "PRIJMENI", "TRIDA", "KAT_VRA", "KARTA", "KARTA2", "KARTA3", "KARTA_D", "KARTA2_D", "KARTA3_D", "VYRAZEN", "DAT_IMPV" };

        /// <summary>Writes a dBase III file with character columns (width 1 for VYRAZEN, 20 else), DAT_IMPV as a date column D(8) if asked.</summary>
        static string MakeDbf(bool dateMark, params string[][] rows)
        {
            // DAT_IMPV becomes a date column only when a date mark is asked for.
            bool D(string c) => dateMark && c == "DAT_IMPV";
            int W(string c) => c == "VYRAZEN" ? 1 : D(c) ? 8 : 20;
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            // Version byte 3, three bytes of last-update date, then the record count as a 32-bit
            // int.
            w.Write((byte)3); w.Write(new byte[] { 124, 12, 18 }); w.Write(rows.Length);
            // Header length is 32 bytes plus 32 per field plus the 0x0D terminator: 33 + 32 × 13 =
            // 449. Record length is 1 flag byte plus the widths: 11 × 20 + 1 + 20 = 241, so 242,
            // or 230 with the 8-wide date.
            w.Write((short)(33 + 32 * Cols.Length)); w.Write((short)(1 + Cols.Sum(W))); w.Write(new byte[20]);
            foreach (var c in Cols)
            {
                // Field names take 11 bytes, zero-padded.
                var name = new byte[11]; Encoding.ASCII.GetBytes(c).CopyTo(name, 0);
                // Each descriptor is 11 + 1 + 4 + 1 + 15 = 32 bytes: name, type, reserved, width,
                // and the rest.
                w.Write(name); w.Write((byte)(D(c) ? 'D' : 'C')); w.Write(new byte[4]); w.Write((byte)W(c)); w.Write(new byte[15]);
            }
            // 0x0D ends the field descriptors.
            w.Write((byte)0x0D);
            foreach (var r in rows)
            {
                // A leading space marks the record as not deleted.
                w.Write((byte)' ');
                for (int i = 0; i < Cols.Length; i++)
                {
                    // A value must fit its column: a negative pad count makes Enumerable.Repeat
                    // throw.
                    var b = Encoding.Default.GetBytes(r[i]);
                    w.Write(b); w.Write(Enumerable.Repeat((byte)' ', W(Cols[i]) - b.Length).ToArray());
                }
            }
            // 0x1A marks the end of the file.
            w.Write((byte)0x1A);
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dbf");
            File.WriteAllBytes(path, ms.ToArray());
            return path;
        }

        /// <summary>
        /// KAT_VRA is always "Zaci"; KARTA2, KARTA3 and their _D columns stay empty.
        /// </summary>
        static string[] Row(string id, string first, string last, string cls, string karta = "", string kartaD = "", string vyrazen = "", string imported = "")
            => new[] { id, first, last, cls, "Zaci", karta, "", "", kartaD, "", "", vyrazen, imported };

        /// <summary>
        /// Passed after the transaction as ImportProc's remaining arguments; in the test below,
        /// KARTA is read as MIVEZO EM and KARTA_D as E_EM.
        /// </summary>
        static readonly ChipImportFormat?[] Formats = { ChipImportFormat.MIVEZO_EM, null, null, ChipImportFormat.E_EM, null, null };

        // Runs the import's own DBF pass: the rows not imported yet, marked in the in-memory copy,
        // written back on Commit.
        static List<Import.IPerson> ReadPass(string path, bool commit, Type import = null)
        {
            import = import ?? typeof(Stravne5Import);
            // Both members are private, so they are found by reflection with explicit binding
            // flags.
            var txType = import.GetNestedType("DbfTransaction", BindingFlags.NonPublic);
            var proc = import.GetMethod("ImportProc", BindingFlags.NonPublic | BindingFlags.Static);
            // The older layout runs with the format its settings give when none was chosen.
            var formats = import == typeof(Stravne5Import) ? Formats.Cast<object>() : new object[] { ChipImportFormat.Format3 };
            using (var tx = (IDisposable)Activator.CreateInstance(txType, path))
            {
                // ToList runs the lazy pass while the transaction is still open and before Commit.
                var people = ((IEnumerable<Import.IPerson>)proc.Invoke(null, new object[] { tx }.Concat(formats).ToArray())).ToList();
                // Without Commit the file is left as it was, which lets the second run check the
                // earlier marks.
                if (commit) txType.GetMethod("Commit").Invoke(tx, null);
                return people;
            }
        }

        [Fact]
        public void NewChangedAndDiscardedRowsAreReadWithChipsAndMarkedImported()
        {
            // Four rows: new with two chips, new with an unreadable card, already imported
            // (DAT_IMPV set), and discarded (VYRAZEN "T").
            var path = MakeDbf(false,
                Row("1001", "Jan", "Novák", "1.A", karta: "258", kartaD: "E0A0B0C0D0E"),
                Row("1002", "Eva", "Malá", "2.B", karta: "xyz"),
                Row("1003", "Petr", "Starý", "3.C", imported: "01.01.2020"),
                Row("1004", "Ota", "Pryč", "4.D", vyrazen: "T"));

            var people = ReadPass(path, commit: true);

            // 1003 is skipped because it already has an import date.
            Assert.Equal(new[] { "1001", "1002", "1004" }, people.Select(p => p.ID));
            var jan = people[0];
            Assert.Equal(("Jan", "Novák", "1.A"), (jan.FirstName, jan.LastName, jan.Group));
            Assert.Equal(new[] { KeyTechId.VISEM, KeyTechId.FullEM }, jan.Keys.Select(k => k.keytechid).ToArray());
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, jan.Keys[0].bytes);
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C, 0x0D, 0x0E }, jan.Keys[1].bytes);
            // The broken card is kept aside, the class change is read, the discarded row is flagged.
            Assert.Empty(people[1].Keys);
            // BrokenKeys is read by reflection and trimmed of the column's space padding.
            Assert.Equal(new[] { "xyz" }, ((string[])people[1].GetType().GetField("BrokenKeys").GetValue(people[1])).Select(k => k.Trim()));
            Assert.Equal("2.B", people[1].Group);
            // people[2] is 1004, read but flagged as discarded.
            Assert.True((bool)people[2].GetType().GetProperty("Discarded").GetValue(people[2]));
            // The marks reached the file: a second run finds nothing new.
            Assert.Empty(ReadPass(path, commit: false));
        }

        // No chip format chosen, and DAT_IMPV a dBase date column D(8).
        [Fact]
        public void OlderLayoutLeavesDiscardedRowsOutAndImportsBrokenCardsWithoutKeys()
        {
            // dateMark makes DAT_IMPV a D(8) column.
            var path = MakeDbf(true, Row("1001", "Jan", "Novák", "1.A", karta: "258"), Row("1002", "Eva", "Malá", "2.B", karta: "xyz"), Row("1004", "Ota", "Pryč", "4.D", vyrazen: "T"));

            var people = ReadPass(path, commit: true, import: typeof(StravneImport));

            // The older import leaves out the discarded 1004 entirely but still returns 1002 with
            // no keys.
            Assert.Equal(new[] { "1001", "1002" }, people.Select(p => p.ID));
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, people[0].Keys.Single().bytes);
            Assert.Equal(KeyTechId.VISEM, people[0].Keys.Single().keytechid);
            Assert.Empty(people[1].Keys);
            Assert.Empty(ReadPass(path, commit: false, import: typeof(StravneImport)));
            // The mark is stored as yyyyMMdd text, the dBase date form.
            Assert.Contains(DateTime.Today.ToString("yyyyMMdd"), File.ReadAllText(path, Encoding.Default)); // the mark as a dBase date
        }
    }
}
