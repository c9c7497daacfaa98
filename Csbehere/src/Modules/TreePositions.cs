namespace Csbehere.Modules
{
    /// <summary>
    /// Where a module stands in the navigation tree: a path of captions separated by '/'.
    /// Constants, because module attributes take them as arguments.
    /// </summary>
    public static class TreePositions
    {
        public static class BazovaData
        {
            public const string Lide = "Bázová data/Lidé";
            public const string Prostredi = "Bázová data/Prostředí";
            public const string Cas = "Bázová data/Čas";
            public const string Ostatni = "Bázová data/Ostatní";
        }

        public static class Vyhodnoceni
        {
            public const string Prehledy = "Vyhodnocení/Přehledy";
            public const string Vykazy = "Vyhodnocení/Výkazy";
        }

        public const string Provoz = "Provoz";
        public const string Addiny = "Doplňky";

        public static class System
        {
            public static class Podrizene
            {
                public const string Maintenance = "Systém/Údržba";
            }
        }
    }
}
