/*
 * Six rounding units numbered 0 to 5 implicitly; every later name aliases one of them.
 */
namespace JalnoTro
{
    public enum RoundingUnit : short
    {
        /// <summary>
        /// Being first, noRounding is 0, the default value.
        /// </summary>
        noRounding,
        m1,
        m5,
        m15,
        m30,
        m60,
        NOROUNDING = noRounding,
        MINUTES1 = m1,
        MINUTES5 = m5,
        MINUTES15 = m15,
        MINUTES30 = m30,
        MINUTES60 = m60,
        // Names the admin client uses for the same values.
        Zadne = noRounding,
        Minuta = m1,
        Pet = m5,
        Petnact = m15,
        Tricet = m30,
        Hodina = m60,
    }
}
