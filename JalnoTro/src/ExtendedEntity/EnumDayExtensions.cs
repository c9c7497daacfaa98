/*
 * Maps Monday-first EnumDay to DayOfWeek by adding one and wrapping: Sun 6 becomes 0.
 */
using JalnoTro;

namespace JalnoTro.ExtendedEntity {
    public static class EnumDayExtensions {
        public static System.DayOfWeek ToDayOfWeek(this EnumDay d) {
            return (System.DayOfWeek)(((short)d + 1) % 7);
        }
    }
}
