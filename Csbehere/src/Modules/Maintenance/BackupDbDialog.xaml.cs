/*
 * Collects a backup file name, an optional note and an overwrite flag for a database backup, and
 * exposes them as bindable properties. Changing the name or the note raises change notifications
 * for IsValid, so anything bound to it reads the getter again. That getter rebuilds ErrorMessage
 * from the current values and announces it too. Ok_Click sets DialogResult to true for the caller.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;

namespace Csbehere.Modules.Maintenance
{
    /// <summary>
    /// Dialog pro zálohu databáze
    /// </summary>
    public partial class BackupDbDialog : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The default name puts the current date as eight digits, year, month and day, between the
        /// prefix and the .bak extension.
        /// </summary>
        private string _fileName = string.Format("Zaloha_{0:yyyyMMdd}.bak", DateTime.Now);
        private bool _overwrite = true;
        private string _description;

        public string FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                // Equal values raise no notification, so IsValid is not re-read and ErrorMessage
                // is not rebuilt.
                if (_fileName != value)
                {
                    _fileName = value;
                    RaisePropertyChanged();
                    // IsValid has no setter, so this notification is what makes bindings re-run
                    // its validation.
                    RaisePropertyChanged(nameof(IsValid));
                }
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged();
                    RaisePropertyChanged(nameof(IsValid));
                }
            }
        }

        public bool Overwrite
        {
            get
            {
                return _overwrite;
            }

            set
            {
                if (_overwrite != value)
                {
                    _overwrite = value;
                    // Overwrite plays no part in validation, so IsValid is not raised here.
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Hláška při nevalidních datech
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Je okno validní
        /// </summary>
        public bool IsValid
        {
            // Reading IsValid also rewrites ErrorMessage and raises its notification, so each read
            // refreshes the message shown.
            get
            {
                var errorMessage = new StringBuilder();

                if (string.IsNullOrEmpty(FileName))
                {
                    errorMessage.AppendLine("Pole 'Název souboru' je povinné");
                }
                else if (FileName?.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                {
                    errorMessage.AppendLine("Název souboru obsahuje neplatné znaky");
                }

                // A null note skips the check, because the lifted comparison on a null length is
                // false.
                if (Description?.Length > 255)
                {
                    errorMessage.AppendLine("Poznámka může obsahovat maximálně 255 znáků");
                }

                // TrimEnd removes the line break that AppendLine adds, so with no errors the
                // message is exactly empty.
                ErrorMessage = errorMessage.ToString().TrimEnd();
                RaisePropertyChanged(nameof(ErrorMessage));
                return ErrorMessage == string.Empty;
            }
        }

        /// <summary>
        /// Výchozí konstruktor
        /// </summary>
        public BackupDbDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Confirms the backup; the button is enabled only while IsValid holds.
        /// </summary>
        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            // When the window was opened with ShowDialog, setting DialogResult closes it and hands
            // true back to the caller.
            DialogResult = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged([CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
