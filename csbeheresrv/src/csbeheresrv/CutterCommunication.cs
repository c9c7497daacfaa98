/*
 * Runs a TCP listener for cutter devices and answers each access request with an allowed or denied
 * reply after a database check, then records the attempt. Start must run before any packet can
 * arrive. The listener is held in one static field, so a second Start replaces the first
 * listener's reference. Stop releases that shared listener.
 */
using JalnoTro;
using CutterProtocol2.Communication;
using CutterProtocol2.Types;
using System;

namespace csbeheresrv
{
  class CutterCommunication
  {
    private const byte
      cAccessAllowed = 0x92,
      cAccessDenied = 0x8F,
      cAccessRequest = 0x49;

    private static Comm_Base communication;

    public static void Start(ushort port)
    {
      communication = new Comm_TCPListener(port);
      communication.PacketReceived += Communication_PacketReceived;
      // Listener errors are only written to the event log and do not stop the listener.
      communication.Error += (ICommunication a, Exception b) => EventLogWriter.WriteError(b.Message);
      if (!communication.Start())
        throw new Exception("nestartuje to");
    }

    static void Communication_PacketReceived(ICommunication comm)
    {
      Packet p;
      // Drains every queued packet on each event; a packet whose request code is not the access
      // request is popped and dropped without a reply.
      while ((p = comm.PopPacket()) != null)
      {
        var femonstart = DateTime.Now;
        switch (p.Request)
        {
          case cAccessRequest:
            using (var db = new CsbehereDbContext())
            {
              CanAccessResult cr = db.canaccessnow_fullem(DeviceTechId.CUTTER, BitConverter.GetBytes(p.SourceDevice), p.Data);
              // The start and end times bracket the database check and are stored with the
              // attempt.
              var femonend = DateTime.Now;
              if (cr == CanAccessResult.ACCESS_GRANTED)
                comm.PushPacket(p.MakeResponse(0xFFF0, cAccessAllowed, new byte[1]));
              else
                comm.PushPacket(p.MakeResponse(0xFFF0, cAccessDenied, new byte[1]));

              AuthenticationMethods.WriteFullEMAccessAndNotify(db, DeviceTechId.CUTTER, null, BitConverter.GetBytes(p.SourceDevice), p.Data, femonstart, femonend, cr == CanAccessResult.ACCESS_GRANTED, false, false);
            }
            break;
        }
      }
    }

    public static void Stop()
    {
      if (communication != null)
      {
        communication.Stop();
        communication = null;
      }
    }

  }


}
