namespace JalnoTro {    

    /// <summary>
    /// Why an incoming message was rejected. NonceLeq: n was lower than or equal to lastusednonce,
    /// though the peripheral should not have restarted. Stored as a byte.
    /// </summary>
    public enum MsgDiscardReason : byte {

        /// <summary>
        /// n bylo nizsi nebo rovno nez lastusednonce. Periferie nemela restartovat
        /// </summary>
        NonceLeq = 0,

        /// <summary>
        /// restart flag se nerovna. Doslo ke smene restart flagu
        /// </summary>
        RestartNoNotEqual = 1,

        /// <summary>
        /// Hmac nesouhlasi s predpočtenou hodnotou
        /// </summary>
        IncorrectHmac = 2,

        /// <summary>
        /// Zprava je mensi než HMAC
        /// </summary>
        IncorrectMsgSize = 3,
        InvalidMessage = IncorrectHmac,
        MessageDuplicated = NonceLeq,
        ValidMessage = NonceLeq,
    }
}
