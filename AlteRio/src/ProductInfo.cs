/*
 * Provides the shared view-model base for every product the tool can update, plus the
 * client-executable variant. Each product carries a path, a version and a ToBeUpdated flag, and
 * exposes a State text that derived types compute on read. Setting ExecutablePath or NewPath
 * raises a change for State, so bound views read it again. CsBeHereClientInfo's State reads the
 * file's version resource and compares it with the static ClientVersion, and it sets IsPathValid
 * and ToBeUpdated as a side effect of each read.
 */
using System;
using Lantavex.UI.Generic;

namespace AlteRio
{
    public abstract class ProductInfo : Lantavex.Base.VMBase
    {
        private RelayCommand<object> _navigateToExe;
        public abstract string Type { get; }
        /// <summary>
        /// Created on first access and then reused. If ExecutablePath is an existing file, Explorer
        /// opens its folder with the file selected; otherwise the path is opened as given, such as
        /// a web app's folder.
        /// </summary>
        public RelayCommand<object> NavigateToExe => _navigateToExe ?? (_navigateToExe = new RelayCommand<object>((o) =>
                     {
                         System.Diagnostics.Process.Start("explorer.exe", ((System.IO.File.Exists(ExecutablePath)) ? "/select, " : "") + "\"" + ExecutablePath + "\"");
                     }));
        private bool _isPathValid;
        public bool IsPathValid { get => _isPathValid; protected set => SetProperty(ref _isPathValid, value); }
        private bool _toBeUpdated;
        public bool ToBeUpdated
        {
            get => _toBeUpdated;
            set => SetProperty(ref _toBeUpdated, value);
        }

        private string _executablePath;
        public string ExecutablePath
        {
            get => _executablePath; set
            {
                // The result of SetProperty is checked so State is re-announced only when the path
                // actually changed.
                if (SetProperty(ref _executablePath, value))
                    RaisePropertyChanged(nameof(State));
            }
        }
        protected string _configPath;
        public virtual string ConfigPath
        {
            get => _configPath; set => SetProperty(ref _configPath, value);
        }
        private string _newPath;
        public string NewPath
        {
            get => _newPath; set
            {
                if (SetProperty(ref _newPath, value))
                    RaisePropertyChanged(nameof(State));
            }
        }
        public string Version { get; set; } = "Not versioned";
        public virtual string State { get; set; }
        public void UpdateState() => RaisePropertyChanged(nameof(State));
    }
    public class CsBeHereClientInfo : ProductInfo
    {
        /// <summary>
        /// Target version that both clients and web apps are compared against; while it is empty,
        /// no non-empty version matches it.
        /// </summary>
        public static string ClientVersion = "";
        public static string ClientProductName = "Csbehere";
        public CsBeHereClientInfo(string executablePath)
        {
            ExecutablePath = executablePath;
        }
        public override string State
        {
            get
            {
                // Checks run in order. A missing file is invalid and marked for update. A foreign
                // product name is invalid and left out of the update. A matching version is left
                // out of the update, and any other version is marked for update. For example, with
                // ClientVersion "2.1" and a file at "2.0", State returns "2.0" and ToBeUpdated is
                // true.
                if (!System.IO.File.Exists(ExecutablePath))
                {
                    ToBeUpdated = true;
                    IsPathValid = false;
                    return "? (klient nenalezen)";
                }
                var v = System.Diagnostics.FileVersionInfo.GetVersionInfo(ExecutablePath);
                if (v.ProductName != ClientProductName)
                {
                    ToBeUpdated = false;
                    IsPathValid = false;
                    return $"? (není CsBeHere klientem)";
                }
                IsPathValid = true;
                Version = v.ProductVersion;
                if (v.ProductVersion == ClientVersion)
                {
                    ToBeUpdated = false;
                    return $"{v.ProductVersion} (aktuální)";
                }
                ToBeUpdated = true;
                return $"{v.ProductVersion}";
            }
        }
        public override string Type => "Client";
    }
}
