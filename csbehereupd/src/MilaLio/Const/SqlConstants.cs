/*
 * Holds three fixed application-name strings: an older shared name plus separate names for the
 * server and the client.
 */
namespace MilaLio.Const
{
    public static class SqlConstants
    {
        public const string CSBeHereApplicationName_Old_ServerOrClient = "CSBeHere";//< для обратной совместимости
        public const string CSBeHereApplicationName_Server = "CSBeHere server";
        public const string CSBeHereApplicationName_Client = "CSBeHere client";
    }

    
}
