/*
 * Edits one optional chip import format stored elsewhere, reached only through the getter and
 * setter delegates, by splitting the nullable value into an on/off flag and a format.
 */
using System;
using Lantavex.Base;
using ImportExportLib;
using Lantavex.UI.Generic;
using System.Windows;

namespace Skola.StravneImport
{
    class ChipImportVM : VMBase
    {
        private readonly Func<ChipImportFormat?> getter;
        private readonly Action<ChipImportFormat?> setter;
        public ChipImportVM(Func<ChipImportFormat?> agetter, Action<ChipImportFormat?> asetter)
        {
            getter = agetter;
            setter = asetter;
            // The getter is read only here, so a stored null starts with ImportKey off and
            // ChipFormat null, and later outside changes to the stored value are not seen.
            _importkey = getter().HasValue;
            _chipformat = getter();
        }

        bool _importkey = false;
        public bool ImportKey
        {
            get
            {
                return _importkey;
            }
            set
            {
                _importkey = value;
                if (value)
                    setter(_chipformat);
                else
                    setter(null);
                RaisePropertyChanged("ImportKey");
            }
        }

        ChipImportFormat? _chipformat = null;
        public ChipImportFormat? ChipFormat
        {
            get
            {
                return _chipformat;
            }
            set
            {
                _chipformat = value;
                // While the flag is off a chosen format is only kept locally; turning ImportKey on
                // later writes that remembered format through the setter.
                if (_importkey) setter(_chipformat);
                RaisePropertyChanged("ChipFormat");
            }
        }
    }
}
