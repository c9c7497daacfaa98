namespace MilaLio.Utils
{
    /// <summary>
    /// Outcome of checking a received controller message.
    /// </summary>
    public enum MessageState
    {
        Valid,
        InvalidHeader,
        InvalidLength,
        InvalidDigest,
        Duplicate,
        OK = Valid,
        SerialWrongLength = InvalidHeader,
        DigestWrongLength = InvalidHeader,
        PayLoadWrongLength = InvalidLength,
        DigestIncorrect = InvalidDigest,
    }
}
