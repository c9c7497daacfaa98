/*
 * A modal dialog that waits for a chip to be presented and hands its identifier back through
 * BinaryData and KeyTechId with DialogResult true. The constructor reads this computer's settings
 * from the database and picks the input path. Hardware reader modes build an IChipReader,
 * subscribe to its ChipRead and ErrorOccured events and start it. The two EmSubReader modes create
 * no reader; digits typed by the device as keystrokes are buffered in Window_PreviewKeyUp and
 * decoded when Return arrives. Closing or disposing the window disposes the reader.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Csbehere.View.Other
{
    /// <summary>
    /// Interaction logic for WaitForChip.xaml
    /// </summary>
    public partial class WaitForChip : Window, IDisposable
    {
        /// <summary>
        /// Null in both keyboard modes, so every later use checks it with "is IDisposable" or a
        /// null test.
        /// </summary>
        private Utils.ChipReaders.IChipReader cr;

        private enum KeyboardMode
        {
            No,
            MIVEZO,
            Decimal
        }

        /// <summary>
        /// Set once in the constructor; No means keystrokes are ignored and only the hardware
        /// reader can complete the dialog.
        /// </summary>
        private KeyboardMode listenforkeyboard;

        public WaitForChip()
        {
            InitializeComponent();
            JalnoTro.computersetting computerzasetting;
            using (var csb = new JalnoTro.CsbehereDbContext())
            {
                computerzasetting = csb.GetMyComputerSettings();
            }

            switch (computerzasetting.chipreadermode)
            {
                case JalnoTro.ChipReaderMode.None:
                    // With no reader configured the constructor throws, so the dialog is never
                    // shown.
                    throw new Exception(Properties.Labels.ZadnaCtecka);
                
                case JalnoTro.ChipReaderMode.InpuMagicTechReader:
                    cr = new Utils.ChipReaders.ChipReader();
                    listenforkeyboard = KeyboardMode.No;
                    break;

                case JalnoTro.ChipReaderMode.MIVEZO:
                    cr = new Utils.ChipReaders.ChipReaderMIVEZO(computerzasetting.chipreaderport);
                    listenforkeyboard = KeyboardMode.No;
                    break;

                // Keyboard mode: the chip number arrives as typed keys, so no reader object is
                // created.
                case JalnoTro.ChipReaderMode.EmSubReader:
                    cr = null;
                    listenforkeyboard = KeyboardMode.MIVEZO;
                    break;

                case JalnoTro.ChipReaderMode.EmSubReaderDecimal:
                    cr = null;
                    listenforkeyboard = KeyboardMode.Decimal;
                    break;

                case JalnoTro.ChipReaderMode.MIVEZO_Mifare:
                    cr = new Utils.ChipReaders.ChipReaderMIVEZOMifare(computerzasetting.chipreaderport);
                    listenforkeyboard = KeyboardMode.No;
                    break;

                case JalnoTro.ChipReaderMode.HidOmnikeyReader:
                    // Both callbacks handed to ChipReader write the single ASCII byte 's' to the
                    // serial port; when each runs is decided inside ChipReader.
                    Utils.ChipReaders.ChipReader chipReader = new Utils.ChipReaders.ChipReader(computerzasetting.chipreaderport,
                        (System.IO.Ports.SerialPort sp) => { sp.Write(new byte[] { (byte)'s' }, 0, 1); },
                        (System.IO.Ports.SerialPort sp) => { sp.Write(new byte[] { (byte)'s' }, 0, 1); });
                    // Returns true only for the exact strings "N" or "\nN" and false for anything
                    // else.
                    chipReader.UnexpectedCodeHandler += (string input) =>
                    {
                        return input == "N" || input == "\nN";
                    };
                    cr = chipReader;
                    listenforkeyboard = KeyboardMode.No;
                    break;

                case JalnoTro.ChipReaderMode.SmartCardReader:
                    cr = new Utils.ChipReaders.ChipReaderSmartCard();
                    listenforkeyboard = KeyboardMode.No;
                    break;


                default:
                    throw new Exception("unexpected chip reader configuration");
            }

            if (cr != null)
            {
                // When HardwareReady fails, msg carries the reason that is thrown further down.
                if (cr.HardwareReady(out string msg))
                {
                    try
                    {
                        // The result is stored first, then DialogResult is set through the
                        // dispatcher, because WPF window members may only be changed on the
                        // window's own thread.
                        cr.ChipRead += (JalnoTro.KeyTechId keytechid, byte[] chipdata) =>
                        {
                            BinaryData = chipdata;
                            KeyTechId = keytechid;
                            Dispatcher.BeginInvoke(new Action(() => { DialogResult = true; }));
                            return true;
                        };
                        // Text shows only the latest error while the tooltip keeps them all;
                        // errors "a" then "b" give Text "b" and a tooltip of "a", newline, "b".
                        cr.ErrorOccured += (string err) =>
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                LastError.Text = err;
                                if (LastError.ToolTip is string s)
                                    LastError.ToolTip = s + Environment.NewLine + err;
                                else
                                    LastError.ToolTip = err;
                            }));
                        };
                        cr.StartReading();
                    }
                    catch (Exception)
                    {
                        // If subscribing or StartReading fails, the reader is released before the
                        // exception leaves the constructor.
                        if (cr is IDisposable)
                            ((IDisposable)cr).Dispose();
                        throw;
                    }
                }
                else
                {
                    if (cr is IDisposable)
                        ((IDisposable)cr).Dispose();
                    // Every mode that creates a reader sets the keyboard mode to No, so in this
                    // branch the HardwareReady message is always thrown.
                    if (listenforkeyboard == KeyboardMode.No)
                        throw new Exception(msg);
                }
            }
        }

        /// <summary>
        /// Releases the reader however the window closes: by a chip, by the button or by the user.
        /// </summary>
        private void WaitForChip_Closed(object sender, EventArgs e)
        {
            if (cr is IDisposable)
                ((IDisposable)cr).Dispose();
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a modal window closes it with a false result.
            DialogResult = false;
        }

        public byte[] BinaryData
        {
            get; private set;
        }


        public JalnoTro.KeyTechId KeyTechId
        {
            get; private set;
        }

        /// <summary>
        /// Keystroke buffer. It is cleared only on rejected input; after an accepted value the
        /// dialog closes instead.
        /// </summary>
        private string pressedkeys = "";

        /// <summary>
        /// Digit keys from the main row and the numeric pad both append their digit. Any other key
        /// except Return appends its enum name, for example "A" or "Tab", so the buffer then fails
        /// the length or parse checks.
        /// </summary>
        private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (listenforkeyboard == KeyboardMode.No)
                return;

            switch (e.Key)
            {
                case Key.Return:
                    switch (listenforkeyboard)
                    {
                        case KeyboardMode.MIVEZO:
                            // A MIVEZO number must be exactly 10 characters. Any other length shows
                            // an error and clears the buffer.
                            if (pressedkeys.Length != 10)
                            {
                                LastError.Text = String.Format(Csbehere.Properties.Labels.ChybnaDelkaCipuMIVEZO, pressedkeys);
                                pressedkeys = "";
                            }
                            else if (!UInt64.TryParse(pressedkeys, out ulong mivezo))
                            {
                                LastError.Text = String.Format(Csbehere.Properties.Labels.CisloMIVEZOCipuNeniCislo, pressedkeys);
                                pressedkeys = "";
                            }
                            else
                            {
                                // Only the low 32 bits may be used: on little-endian hardware
                                // bytes 4 to 7 must be zero. "4294967295" passes, while
                                // "4294967296" is rejected.
                                var visbytes = BitConverter.GetBytes(mivezo);
                                if(!visbytes.Skip(4).SequenceEqual(new byte[] { 0, 0, 0, 0 }))
                                {
                                    LastError.Text = String.Format(Csbehere.Properties.Labels.PrilisVysokeCisloMIVEZOCipu, pressedkeys);
                                    pressedkeys = "";
                                }
                                else
                                {
                                    // The low four bytes are reversed to big-endian order;
                                    // "0004294967" (0x00418937) gives 00 41 89 37.
                                    BinaryData = visbytes.Take(4).Reverse().ToArray();
                                    KeyTechId = JalnoTro.KeyTechId.DF;
                                    Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        if (cr is IDisposable)
                                            ((IDisposable)cr).Dispose();
                                        DialogResult = true;
                                    }));

                                }
                        }
                            break;

                        case KeyboardMode.Decimal:
                            if (UInt64.TryParse(pressedkeys, out ulong dec))
                            {
                                // Big-endian with leading zero bytes removed: "305419896"
                                // (0x12345678) gives 12 34 56 78, and "0" gives an empty array.
                                BinaryData = BitConverter.GetBytes(dec).Reverse().SkipWhile(b => b == 0).ToArray();
                                KeyTechId = JalnoTro.KeyTechId.Mifare1K;
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (cr is IDisposable)
                                        ((IDisposable)cr).Dispose();
                                    DialogResult = true;
                                }));

                            }
                            else
                            {
                                // A value that does not parse clears the buffer silently, with no
                                // error text.
                                pressedkeys = "";
                            }
                            break;

                        default:
                            // Unreachable in practice, since mode No returns at the top of the
                            // method.
                            throw new Exception("Invalid keyboard mode!");
                    }
                    break;

                case Key.D0:
                case Key.NumPad0:
                    pressedkeys += "0"; break;

                case Key.D1:
                case Key.NumPad1:
                    pressedkeys += "1"; break;

                case Key.D2:
                case Key.NumPad2:
                    pressedkeys += "2"; break;

                case Key.D3:
                case Key.NumPad3:
                    pressedkeys += "3"; break;

                case Key.D4:
                case Key.NumPad4:
                    pressedkeys += "4"; break;

                case Key.D5:
                case Key.NumPad5:
                    pressedkeys += "5"; break;

                case Key.D6:
                case Key.NumPad6:
                    pressedkeys += "6"; break;

                case Key.D7:
                case Key.NumPad7:
                    pressedkeys += "7"; break;

                case Key.D8:
                case Key.NumPad8:
                    pressedkeys += "8"; break;

                case Key.D9:
                case Key.NumPad9:
                    pressedkeys += "9"; break;

                default:
                    pressedkeys += e.Key.ToString();
                    break;
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// The disposedValue flag lets repeated Dispose calls release the reader only once through
        /// this method.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (cr is IDisposable)
                        ((IDisposable)cr).Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
