/*
 * Sends a steady stream of access checks to the database on a timer and tracks how long each one
 * takes. Poll draws a device key and either a wiegand26 code or a vis code. Each comes from a
 * cached random sample of stored keys or, about one time in five, is generated at random. The
 * access function is chosen by the global allowwiegand26 setting. Samples are reloaded every 1000
 * ticks, slow calls are counted in failChain for event-log warnings, and exceptions are stored as
 * exceptionlog rows.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace csbeheresrv.Diagnostics
{
    static class CanAccessPolling
    {
        static System.Threading.Timer timer;

        /// <summary>
        /// Ticks left before the key samples are reloaded; starting at 0 makes the first tick load
        /// them.
        /// </summary>
        static int refreshIn = 0;
        static Random rng = new Random();
        static List<byte[]> wiegand26keys = new List<byte[]>();
        static List<byte[]> viskeys = new List<byte[]>();
        static List<JalnoTro.authentdevice> devices = new List<JalnoTro.authentdevice>();

        /// <summary>
        /// Number of consecutive calls that took over 500 ms; any faster call resets it to 0.
        /// </summary>
        static int failChain = 0;
        static void Poll()
        {
            // If the previous tick still holds the lock this one is dropped, so rng and the cached
            // lists are used by one tick at a time.
            if (!System.Threading.Monitor.TryEnter(pollLock))
            {
                return;
            }
            try
            {
                if (refreshIn <= 0)
                {
                    using (var db = new JalnoTro.CsbehereDbContext())
                    {
                        // Ordering by a fresh Guid per row shuffles the rows, so each reload takes
                        // a different sample of up to 100 codes.
                        wiegand26keys = db.wiegand26codes.OrderBy(wk => Guid.NewGuid()).Take(100).Select(wk => wk.wiegand26code).ToList();
                        viskeys = db.personkeys.Where(pk => pk.viscode != null).OrderBy(pk => Guid.NewGuid()).Take(100).Select(pk => pk.viscode).ToList();
                        devices = db.authentdevices.Where(dev => dev.keybinarydata1 != null).ToList();
                        refreshIn = 1000;
                    }
                }
                refreshIn--;

                JalnoTro.DeviceTechId devicetypeid;
                byte[] devicekeyid1;
                // The random branch uses DeviceTechId.Unknown with a 5-byte key; when devices
                // exist it is still taken with probability 0.2.
                if (devices.Count == 0  || rng.NextDouble() < 0.2)
                {
                    devicetypeid = JalnoTro.DeviceTechId.Unknown;
                    devicekeyid1 = new byte[5];
                    rng.NextBytes(devicekeyid1);
                }
                else
                {
                    var d = devices[rng.Next(devices.Count)];
                    devicetypeid = d.devicetechid;
                    devicekeyid1 = d.keybinarydata1 ?? throw new ApplicationException("keybinarydata1 null?!");
                }

                byte[] wiegand26key;
                if (wiegand26keys.Count == 0  || rng.NextDouble() < 0.2)
                {
                    wiegand26key = new byte[3]; rng.NextBytes(wiegand26key);
                }
                else
                {
                    wiegand26key = wiegand26keys[rng.Next(wiegand26keys.Count)];
                }

                uint visuid;
                if (viskeys.Count == 0 || rng.NextDouble() < 0.2)
                {
                    // Random.Next() returns a non-negative int, so a random visuid never has its
                    // top bit set.
                    visuid = (uint)rng.Next();
                }
                else
                {
                    var i = rng.Next(viskeys.Count);
                    // The stored bytes are reversed before BitConverter reads the first four; on a
                    // little-endian machine, bytes 01 02 03 04 give 0x01020304. A code shorter
                    // than four bytes throws and ends in the catch below.
                    visuid = BitConverter.ToUInt32(viskeys[i].Reverse().ToArray(), 0);
                }

                // The measured time also covers opening the context and reading the globals row,
                // not just the access call.
                var s = DateTime.Now;
                using (var db = new JalnoTro.CsbehereDbContext())
                {
                    if (db.csbehereglobals.Single().allowwiegand26.NotNullDefault())
                        db.canaccessnow_wiegand26(devicetypeid, devicekeyid1, wiegand26key);
                    else
                        db.canaccessnow_mivezo(devicetypeid, devicekeyid1, visuid);
                }

                if ((DateTime.Now - s).TotalMilliseconds > 500)
                {
                    failChain++;
                }
                else
                {
                    failChain = 0;
                }
                // Warnings fire on the 1st, 10th and 100th slow call in a row, so a run of 150
                // slow calls logs three times.
                if (failChain == 1)
                    EventLogWriter.WriteError("Polling canaccess timeout. ");
                else if (failChain == 10)
                    EventLogWriter.WriteError("Polling canaccess timeout 10 times in row. ");
                else if (failChain == 100)
                    EventLogWriter.WriteError("Polling canaccess timeout 100 times in row. ");
            }
            catch (Exception ex)
            {
                try
                {
                    // The exception is stored with version details; failChain is left unchanged on
                    // this path.
                    var exlog = new JalnoTro.exceptionlog()
                    {
                        msg = "[csbeheresrv] " + ex.Message,
                        exceptionlog1 = ex.StackTrace ?? "<no stack trace>",
                        computername = Environment.MachineName,
                        assemblyversion = typeof(CanAccessPolling).Assembly.GetName().Version?.ToString(),
                        productversion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion,
                        fileversion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion,
                        networkdeployed = false
                    };

                    // Each level of InnerException becomes its own innerexceptionlog row,
                    // outermost first.
                    for (var exception = ex.InnerException; exception != null; exception = exception.InnerException)
                    {
                        exlog.innerexceptionlogs.Add(new JalnoTro.innerexceptionlog()
                        {
                            msg = exception.Message,
                            exceptionlog = exception.StackTrace ?? "<no stack trace>"
                        });
                    }
                    using (var db = new JalnoTro.CsbehereDbContext())
                    {
                        db.exceptionlogs.Add(exlog);
                        db.SaveChangesWithoutNotifications();
                    }
                }
                catch (Exception ex2)
                {
                    // If storing fails, both the original exception and the storing failure go to
                    // the event log.
                    EventLogWriter.WriteError(ex.ToString());
                    EventLogWriter.WriteError("Ukladani do DB posledni vyjimky selhalo na " + ex2.ToString());
                }
            }
            finally
            {
                // Only reached after TryEnter succeeded, because the early return comes before the
                // try, so Exit always pairs with an acquired lock.
                System.Threading.Monitor.Exit(pollLock);
            }
        }

        static object pollLock = new object();

        internal static void StartPolling(int itervalMS)
        {
            // Repeated calls keep the first timer and its interval.
            if (timer != null)
                return;
            timer = new System.Threading.Timer(o => Poll(), null, itervalMS, itervalMS);
        }
    }
}
