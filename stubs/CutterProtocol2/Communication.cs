// Stand-in for the Cutter reader protocol library: communication interface, base and TCP listener.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CutterProtocol2.Types;

namespace CutterProtocol2.Communication
{
    public interface ICommunication
    {
        Packet PopPacket();
        void PushPacket(Packet packet);
    }

    /// <summary>
    /// Received packets wait in a queue; PacketReceived tells that the queue has something.
    /// </summary>
    public abstract class Comm_Base : ICommunication
    {
        readonly ConcurrentQueue<Packet> received = new ConcurrentQueue<Packet>();

        public event Action<ICommunication> PacketReceived;
        public event Action<ICommunication, Exception> Error;

        public abstract bool Start();
        public abstract void Stop();
        public abstract void PushPacket(Packet packet);

        public Packet PopPacket() => received.TryDequeue(out Packet p) ? p : null;

        protected void OnPacket(Packet p)
        {
            received.Enqueue(p);
            PacketReceived?.Invoke(this);
        }

        protected void OnError(Exception ex) => Error?.Invoke(this, ex);
    }

    /// <summary>
    /// Accepts reader connections on a TCP port of every interface.
    /// </summary>
    public class Comm_TCPListener : Comm_Base
    {
        readonly TcpListener listener;
        volatile bool stopped;

        public Comm_TCPListener(ushort port)
        {
            listener = new TcpListener(IPAddress.Any, port);
        }

        public override bool Start()
        {
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                OnError(ex);
                return false;
            }
            Task.Run(AcceptLoop);
            return true;
        }

        async Task AcceptLoop()
        {
            while (!stopped)
            {
                try
                {
                    var client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => ReadLoop(client));
                }
                catch (Exception ex)
                {
                    if (!stopped) OnError(ex);
                }
            }
        }

        void ReadLoop(TcpClient client)
        {
            try
            {
                using (client)
                {
                    var reader = new BinaryReader(client.GetStream());
                    Packet p;
                    while (!stopped && (p = Packet.Read(reader)) != null)
                    {
                        p.Origin = client;
                        OnPacket(p);
                    }
                }
            }
            catch (Exception ex)
            {
                if (!stopped) OnError(ex);
            }
        }

        public override void PushPacket(Packet packet)
        {
            var bytes = packet.ToBytes();
            ((TcpClient)packet.Origin).GetStream().Write(bytes, 0, bytes.Length);
        }

        public override void Stop()
        {
            stopped = true;
            listener.Stop();
        }
    }
}
