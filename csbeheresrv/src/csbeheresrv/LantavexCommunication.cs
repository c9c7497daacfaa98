/*
 * Receives UDP datagrams on a listener bound to the given endpoint, logs each one, and hands it to
 * that listener for processing, with errors written to the event log. The other static methods
 * pass door opening, public-data access and controller lookups to the one registered listener;
 * LINQ Single throws if there are none or more than one. Controller records are read from the
 * database and pushed to every listener at start and whenever a lookup misses. Stop sets the
 * termination flag, then closes and removes all listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using JalnoTro;
using csbeheresrv.Scheduling;

namespace csbeheresrv
{
    internal static class LantavexCommunication
    {
        static List<LantavexListener> listeners = new List<LantavexListener>();
        static bool terminaterequested;

        /// <summary>
        /// Control returns to the caller at the first await, and the loop keeps running until Stop
        /// sets the flag.
        /// </summary>
        public static async void Start(IPEndPoint endPoint)
        {
            var l = new LantavexListener(endPoint);
            listeners.Add(l);

            try
            {
                // A failed load is only logged, so receiving still starts.
                UpdateControllerInfos();
            }
            catch (Exception ex)
            {
                EventLogWriter.WriteError(ex.ToString());
            }

            while (!terminaterequested)
            {
                try
                {
                    UdpReceiveResult incomingDatagram = await l.ReceiveData();
                    LantavexCommunicationLogging.SaveReceivedData_Background(incomingDatagram);

                    // Datagrams are still logged while the simulated network is disconnected, but
                    // they are not processed.
                    if(!NetworkSimulation.Instance.IsConnected) continue;

                    // This is not awaited, so the next receive starts at once; the continuation
                    // only logs faults.
                    l.ProcessData(incomingDatagram)
                        .ContinueWith(
                            t =>
                            {
                                if (t.IsFaulted)
                                    EventLogWriter.WriteError(t.Exception.ToString());
                            }
                        );
                }
                catch (Exception ex)
                {
                    // Errors raised after Stop has set the flag are not logged.
                    if (!terminaterequested)
                    {
                        EventLogWriter.WriteError(ex.ToString());
                    }
                }
            }
        }

        public static void Stop()
        {
            terminaterequested = true;
            foreach(var l in listeners)
            {
                l.Close();
            }
            listeners.Clear();
        }

        public static void OpenDoor(byte[] controller, ushort timeout)
        {
            listeners.Single().OpenDoor(controller, timeout);
        }

        internal static byte[] GetPublicDataBytes(byte[] controller)
        {
            return listeners.Single().GetPublicDataBytes(controller);
        }

        internal static void SetPublicDataBytes(byte[] controller, byte[] pubData)
        {
            listeners.Single().SetPublicDataBytes(controller, pubData);
        }

        public static bool TryGetControllerInfo(byte[] controller, out ControllerInfo ci)
        {
            return listeners.Single().TryGetControllerInfo(controller, out ci);
        }

        internal static void UpdateControllerInfos()
        {
            List<controller> controllers;

            using (var ctx = new CsbehereDbContext())
            {
                // The list is built before the context is disposed, so listeners get plain
                // objects.
                controllers = ctx.controllers.ToList();
            }

            foreach (var l in listeners)
            {
                l.UpdateControllerInfos(controllers);
            }
        }

        internal static List<ControllerInfo> GetAllControllersInfos()
        {
            return listeners.SelectMany(l => l.GetControllerInfos()).ToList();
        }

        internal static bool TryGetControllerInfo_WithRetry(byte[] serialnr, out ControllerInfo ci)
        {
            // A miss causes one reload from the database and a second lookup; the result is false
            // only if the controller is still unknown.
            if (TryGetControllerInfo(serialnr, out ci)) return true;

            UpdateControllerInfos();
            return TryGetControllerInfo(serialnr, out ci);
        }
    }
}
