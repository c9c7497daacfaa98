/*
 * Makes a string usable as a file name by splitting it at each character Path disallows and
 * rejoining with the replacement, e.g. "a<>b" with "_" gives "a__b", one replacement per bad
 * character.
 */
using System;
using System.IO;
using System.Linq;

namespace Csbehere.Utils {
    public static class FileNameUtils {
        //https://stackoverflow.com/questions/23605439/get-invalid-character-in-string-c-sharp
        public static string ReplaceInvalidFileNameChars(string filename, string replacement) {
            return string.Join(replacement, filename.Split(Path.GetInvalidFileNameChars()));
        }
    }
}
