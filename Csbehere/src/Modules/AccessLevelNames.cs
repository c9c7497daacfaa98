using System;
using System.Collections.Generic;

namespace Csbehere.Modules
{
    /// <summary>
    /// The kinds of access a module offers. A role grants a module one level (rolemoduleaccess.accesslevel);
    /// 0 grants nothing, 1 is always full access.
    /// </summary>
    public static class AccessLevelNames
    {
        public const string Simple = "Simple";
        public const string FullAndReadOnly = "FullAndReadOnly";
        public const string Medium = "Medium";

        public const short None = 0;
        public const short Full = 1;
        public const short Limited = 2;

        /// <summary>
        /// The levels a role can grant for a module of the given kind, with their captions.
        /// </summary>
        public static Dictionary<short, string> LevelsOf(string kind)
        {
            var levels = new Dictionary<short, string> { { None, "Bez přístupu" } };
            switch (kind)
            {
                case Simple:
                    levels.Add(Full, "Přístup");
                    break;
                case FullAndReadOnly:
                    levels.Add(Full, "Plný přístup");
                    levels.Add(Limited, "Jen čtení");
                    break;
                case Medium:
                    levels.Add(Full, "Plný přístup");
                    levels.Add(Limited, "Omezený přístup");
                    break;
                default:
                    throw new ArgumentException("Unknown access kind " + kind, nameof(kind));
            }
            return levels;
        }
    }
}
