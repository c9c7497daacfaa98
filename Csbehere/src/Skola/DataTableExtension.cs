using System.Data;
using System.Linq;
using System.Text;

namespace Skola
{
    static class DataTableExtension
    {
        /// <summary>
        /// Rewrites every string cell in place by taking the source encoding's bytes and reading
        /// them as the target encoding. Non-string columns are left untouched. A null or DBNull
        /// cell becomes its ToString text, so DBNull turns into an empty string.
        /// </summary>
        internal static void ChangeEncoding(this DataTable table, Encoding sourceEncoding, Encoding targetEncoding)
        {
            // pick the columns that hold strings
            var columns = table.Columns.Cast<DataColumn>().
                Where(c => c.DataType == typeof(string)).ToArray();
            // go through all rows
            foreach (DataRow r in table.Rows)
            {
                // go through all columns that are strings
                foreach (var c in columns)
                {
                    // encode/decode using the two encodings specified
                    r[c] = targetEncoding.GetString(sourceEncoding.GetBytes(r[c].ToString()));
                }
            }
        }
    }
}
