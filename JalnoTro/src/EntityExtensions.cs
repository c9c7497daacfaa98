/*
 * Extension methods on value types that return the value unchanged, plus one on nullable values
 * that substitutes the type's default when no value is present.
 */
namespace JalnoTro
{
    //---- Compiler presron not to treat FK as nullable because of http://stackoverflow.com/questions/38883778/entity-framework-reverse-engineering-code-first-conventions-setting-properties ---
    public static class EntityExtensions
    {
        public static T NotNullFK<T>(this T property) where T : struct
        {
            return property;
        }
        public static T NotNullDefault<T>(this T property) where T : struct
        {
            return property;
        }
        /// <summary>
        /// For example, a null int? yields 0, while 5 yields 5.
        /// </summary>
        public static T NotNullDefault<T>(this T? property) where T : struct
        {
            return property ?? default(T);
        }
    }
}
