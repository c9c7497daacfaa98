using System.Threading;

namespace csbeheresrv
{
    /// <summary>
    /// One pending request to a controller: the receive loop ends it with the reply, the sender
    /// waits for it.
    /// </summary>
    class WaitingForReply
    {
        public readonly byte waitingforfun;
        readonly ManualResetEventSlim ended = new ManualResetEventSlim(false);
        ControllerResultType resulttype;
        byte[] data;

        public WaitingForReply(byte fun)
        {
            waitingforfun = fun;
        }

        /// <summary>
        /// False when no reply came within the time.
        /// </summary>
        public bool Wait(int millisecondsTimeout, out ControllerResultType resulttype, out byte[] data)
        {
            var ok = ended.Wait(millisecondsTimeout);
            resulttype = this.resulttype;
            data = this.data;
            return ok;
        }

        public void WaitEnding(ControllerResultType resulttype, byte[] data)
        {
            this.resulttype = resulttype;
            this.data = data;
            ended.Set();
        }
    }
}
