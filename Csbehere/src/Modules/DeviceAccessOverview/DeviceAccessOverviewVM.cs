/*
 * View model for an access overview made of AccessEntry rows, each holding a person, a key, a
 * device and a nullable CanAccess flag. It keeps one CsbehereDbContext for its whole life, and
 * Dispose releases it. Changing CanAccessOnly calls refresh. RefreshCommand, which is also offered
 * as the F5 context button, calls refresh as well.
 */
using Lantavex.UI.Generic;
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using Lantavex.UI.Desktop;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Csbehere.Modules.DeviceAccessOverview
{
    public sealed partial class DeviceAccessOverviewVM : BaseModel, IHasContextButtons, IDisposable
    {
        /// <summary>
        /// Defaults to true; being nullable, it can also hold null.
        /// </summary>
        private bool? _canAccessOnly = true;
        public bool? CanAccessOnly
        {
            get { return _canAccessOnly; }
            set
            {
                // refresh runs only when SetProperty reports a change, so assigning the current
                // value again does not reload.
                if (base.SetProperty(ref this._canAccessOnly, value))
                {
                    refresh();
                }
            }
        }

        private RelayCommand<object> _refreshCommand;
        /// <summary>
        /// Created on first read and cached, so the context button and any binding share one
        /// command instance.
        /// </summary>
        public RelayCommand<object> RefreshCommand { get { return _refreshCommand ?? (_refreshCommand = new RelayCommand<object>(o => refresh())); } }

        private DateTime _displayDateTime = DateTime.Now;
        public DateTime DisplayDateTime
        {
            get { return _displayDateTime; }
            set { SetProperty(ref _displayDateTime, value); }
        }

        /// <summary>
        /// Kept open from construction until Dispose; the owner must call Dispose to release it.
        /// </summary>
        CsbehereDbContext _dbctx = new CsbehereDbContext();

        private List<AccessEntry> _access;
        public List<AccessEntry> Access
        {
            get { return _access; }
            set { base.SetProperty(ref this._access, value); }
        }

        public string TabTitle { get { return "Přehled přístupu"; } }

        private bool filterAccessible(object obj)
        {
            var a = obj as AccessEntry;
            if (!(obj is AccessEntry)) { return false; }
            return a.CanAccess == true;
        }

        private IEnumerable<ButtonData> _contextButtons;
        public IEnumerable<ButtonData> ContextButtons
        {
            get
            {
                // The array is built once; FindResource throws if DG_Refresh is missing from the
                // application resources.
                return _contextButtons ?? (_contextButtons = new ButtonData[]{
                    new ButtonData{ Command=RefreshCommand, Label = "Aktualizovat", Drawing=(Drawing)Application.Current.FindResource("DG_Refresh"), Key = Key.F5 }
                });
            }
        }
        public void Dispose() { this._dbctx.Dispose(); }

        /// <summary>
        /// One overview row; every setter goes through SetProperty so bound cells update when a
        /// value changes.
        /// </summary>
        public class AccessEntry : BaseModel
        {
            private bool? _canAccess;
            public bool? CanAccess
            {
                get { return _canAccess; }
                set { SetProperty(ref this._canAccess, value); }
            }

            private person _person;
            public person Person
            {
                get { return _person; }
                set { SetProperty(ref this._person, value); }
            }

            private personkey _key;
            public personkey Key
            {
                get { return _key; }
                set { SetProperty(ref this._key, value); }
            }

            private JalnoTro.authentdevice _device;
            public JalnoTro.authentdevice Device
            {
                get { return _device; }
                set { SetProperty(ref this._device, value); }
            }
        }
    }
}
