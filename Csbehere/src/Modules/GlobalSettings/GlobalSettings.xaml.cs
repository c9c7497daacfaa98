/*
 * Binds the global settings tab to one database context from the base view model, which is shared
 * with the SMTP and notification sub-models so that one save writes everything. The view creates
 * the view model as its DataContext. The four signal setters write straight into the single
 * globals row and raise a dirty flag. Save then flags every controller before the base save.
 * Validate checks the base rules, then SMTP, then the third-party password pair taken from
 * PasswordBox instances passed in by commands.
 */
using Csbehere.Main;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using Lantavex.Base;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using JalnoTro;
using Csbehere.Modules;
using Csbehere.commoncs;
using System.Collections;

namespace Csbehere.Modules.GlobalSettings
{
    [GlobalSettingsModuleInfo]
    public partial class GlobalSettingsV : UserControl
    {
        public GlobalSettingsV()
        {
            // Set before InitializeComponent so the XAML bindings resolve against this view model
            // as soon as they are created.
            DataContext = new GlobalSettingsVM();
            InitializeComponent();
        }
    }
    class GlobalSettingsVM : DBBasedVM_WithNotifications
    {
        public GlobalSettingsVM()
        {
            // Everything about third-party access reads only Local, so without this load an
            // existing row would look absent and enabling access would add a second row with id 1.
            dbctx.thirdpartyaccesses.Load();
        }

        public override string TabTitle => "Globální nastavení";

        SMTPSettingsVM smtpsettings;
        public SMTPSettingsVM SMTPSettings => smtpsettings ?? (smtpsettings = new SMTPSettingsVM(dbctx));

        IEnumerable<byte> _knownSignals = null;
        /// <summary>
        /// Created once; the same fixed choices feed all four signal selectors.
        /// </summary>
        public IEnumerable<byte> KnownSignals => _knownSignals ?? (_knownSignals = new List<byte> { 0x00, 0x01, 0x02 });

        /// <summary>
        /// Set by any signal setter, even when the same value is assigned again, and not reset
        /// after Save in this class.
        /// </summary>
        bool _signalsDirsty = false;

        /// <summary>
        /// Writes straight into the tracked entity and raises no PropertyChanged, so bindings see
        /// the new value only through their own edits.
        /// </summary>
        public byte SuccessSignal
        {
            get { return csbehereglobals.successsignal; }
            set
            {
                csbehereglobals.successsignal = value;
                _signalsDirsty = true;
            }
        }

        public byte FailureSignal
        {
            get { return csbehereglobals.failuresignal; }
            set
            {
                csbehereglobals.failuresignal = value;
                _signalsDirsty = true;
            }
        }

        public byte UnknownSignal
        {
            get { return csbehereglobals.unknownsignal; }
            set
            {
                csbehereglobals.unknownsignal = value;
                _signalsDirsty = true;
            }
        }

        public byte CorruptedSignal
        {
            get { return csbehereglobals.corruptedsignal; }
            set
            {
                csbehereglobals.corruptedsignal = value;
                _signalsDirsty = true;
            }
        }

        private csbehereglobal _csbehereglobals;
        /// <summary>
        /// Assumes the globals table holds exactly one row; Single throws on zero or several rows.
        /// </summary>
        public csbehereglobal csbehereglobals => _csbehereglobals ?? (_csbehereglobals = dbctx.csbehereglobals.Single());

        /// <summary>
        /// Null until first read; it is then derived from whether the entity has an auto sign-out
        /// time, so the checkbox starts checked exactly when one is stored.
        /// </summary>
        private bool? _doautologout;
        public bool doautologout
        {
            get
            {
                if (!_doautologout.HasValue)
                    _doautologout = csbehereglobals.autoleaveat.HasValue;
                return _doautologout.Value;
            }
            set
            {
                if (_doautologout != value)
                {
                    _doautologout = value;
                    // Round trip: a stored 17:30 is read as DateTime 0001-01-01 17:30, whose ticks
                    // convert back to a TimeSpan of 17:30.
                    if (value)
                        csbehereglobals.autoleaveat = new TimeSpan(autologoutat.Ticks);
                    else
                        csbehereglobals.autoleaveat = null;

                    RaisePropertyChanged(nameof(doautologout));
                }
            }
        }

        private DateTime? _autologoutat;
        public DateTime autologoutat
        {
            get
            {
                if (!_autologoutat.HasValue)
                    _autologoutat = new DateTime((csbehereglobals.autoleaveat ?? new TimeSpan()).Ticks);
                return _autologoutat.Value;
            }
            set
            {
                _autologoutat = value;
                // While auto sign-out is off the chosen time is kept only in memory and not
                // written to the entity.
                if (doautologout)
                    csbehereglobals.autoleaveat = new TimeSpan(value.Ticks);
            }
        }

        protected override bool Validate()
        {
            if (!base.Validate())
                return false;

            // Uses the field rather than the property, so the SMTPSettings binding must have
            // created it before Validate runs.
            if (!smtpsettings.Validate())
                return false;

            // Null when access is off, including after a removal, since Local leaves out rows
            // removed from the context.
            var tpa = dbctx.thirdpartyaccesses.Local.SingleOrDefault();
            if (tpa != null)
            {
                // The password boxes are known only after their change command has fired; both
                // present means a new password is entered and a fresh salt and hash replace the
                // old ones.
                if (passwordBox1 != null && passwordBox2 != null)
                {
                    if (passwordBox1.Password != passwordBox2.Password)
                    {
                        MessageBox.Show("Zadaná hesla nebyla stejná!");
                        return false;
                    }
                    // A new salt is generated on every password change, and the hash covers the
                    // salt text followed by the password.
                    tpa.passwordsalt = StringUtils.GenerateSalt();
                    tpa.passwordhash = StringUtils.GetSha256HashDataAsBytes(tpa.passwordsalt + passwordBox1.Password);
                } else if (passwordBox1 == null && passwordBox2 == null && dbctx.Entry(tpa).State == System.Data.Entity.EntityState.Added){
                    MessageBox.Show("Nebylo zadáno heslo!");
                    return false;
                } else if(passwordBox1 != null || passwordBox2 != null)
                {
                    MessageBox.Show("Nebyla zadána obě hesla!");
                    return false;
                }
            }

            return true;
        }

        protected override bool Save() {
            if (_signalsDirsty)
            {
                // Reloads unchanged controllers from the database with store values winning, so
                // their tracked copies are current before the flag is set; added or modified
                // controllers keep their edits.
                var unchangedControllers = dbctx.controllers.Local.Where(c => dbctx.Entry(c).State == System.Data.Entity.EntityState.Unchanged).ToList();
                ((IObjectContextAdapter)dbctx).ObjectContext.Refresh(RefreshMode.StoreWins, unchangedControllers);
                // Queries the database, so controllers that were not loaded yet are also flagged.
                foreach (var ctrl in dbctx.controllers.ToList())
                    ctrl.signalsdirty = true;
            }
            // Signals, globals, the third-party row and the controller flags go out in this one
            // save.
            return base.Save();
        }

        public bool ThirdPartyAccessActive
        {
            get
            {
                // Access counts as active exactly when a row is present in Local.
                return dbctx.thirdpartyaccesses.Local.Any();
            }
            set
            {
                if (value)
                {
                    if (!dbctx.thirdpartyaccesses.Local.Any())
                    {
                        // At most one third-party login row exists, always with id 1.
                        dbctx.thirdpartyaccesses.Add(new thirdpartyaccess { id = 1 });
                        RaisePropertyChanged(nameof(ThirdPartyAccessActive));
                    }
                }
                else
                {
                    if (dbctx.thirdpartyaccesses.Local.Any())
                    {
                        // Removing a row added in this session detaches it; removing a loaded row
                        // deletes it on save.
                        dbctx.thirdpartyaccesses.Remove(dbctx.thirdpartyaccesses.Local.Single());
                        // Raised because the user name now reads as null.
                        RaisePropertyChanged(nameof(ThirdPartyUser));
                        RaisePropertyChanged(nameof(ThirdPartyAccessActive));
                    }
                }
            }
        }
        public string ThirdPartyUser
        {
            get
            {
                return dbctx.thirdpartyaccesses.Local.SingleOrDefault()?.username;
            }
            set
            {
                // Single throws when third-party access is off, so the user field must only be
                // editable while a row exists.
                dbctx.thirdpartyaccesses.Local.Single().username = value;
            }
        }


        /// <summary>
        /// PasswordBox.Password is not bindable, so the command keeps the box itself and Validate
        /// reads its Password later.
        /// </summary>
        RelayCommand<PasswordBox> password1Changed = null;
        PasswordBox passwordBox1;
        public RelayCommand<PasswordBox> Password1Changed { get {
                if(password1Changed == null) {
                    password1Changed = new RelayCommand<PasswordBox>(pb => passwordBox1 = pb);
                }
                return password1Changed;
            } }

        RelayCommand<PasswordBox> password2Changed = null;
        PasswordBox passwordBox2;
        public RelayCommand<PasswordBox> Password2Changed { get {
                if (password2Changed == null)
                    password2Changed = new RelayCommand<PasswordBox>(pb => passwordBox2 = pb);
                return password2Changed;
            } } 

        /// <summary>
        /// Queries the database on every read and raises no change notification. Example: codes 5,
        /// 5 and 7 give a group of two for 5, so the result is false.
        /// </summary>
        public bool CanEnableWiegand26Allow
        {
            get
            {
                // Allowed only while no Wiegand 26 code is shared by two person keys; keys without
                // a code are ignored.
                return dbctx.personkeys.Where(pk => pk.wiegand26code != null).GroupBy(pk => pk.wiegand26code).All(g=>g.Count()==1);
            }
        }

        NotificationsVM notifications;
        /// <summary>
        /// Created on first access; it loads emails, controllers and scheduled jobs into the shared
        /// context.
        /// </summary>
        public NotificationsVM Notifications => notifications ?? (notifications = new NotificationsVM(dbctx));
    }

    class NotificationsVM
    {
        JalnoTro.CsbehereDbContext dbctx;
        /// <summary>
        /// Uses a private context and does not load scheduled jobs, so ScheduledJobs stays empty in
        /// this case.
        /// </summary>
        public NotificationsVM()
        {
            dbctx = new JalnoTro.CsbehereDbContext();
            dbctx.globalemails.Load();
            dbctx.controllers.Load();
        }

        /// <summary>
        /// Shares the settings context so notification edits are saved together with the other
        /// global settings.
        /// </summary>
        public NotificationsVM(JalnoTro.CsbehereDbContext dbctx)
        {
            this.dbctx = dbctx;
            dbctx.globalemails.Load();
            dbctx.controllers.Load();
            dbctx.scheduledjobs.Load();
        }

        /// <summary>
        /// Local collections are observable, so bound lists follow rows that are added or removed
        /// in the context.
        /// </summary>
        public IEnumerable<globalemail> Emails => dbctx.globalemails.Local;

        /// <summary>
        /// Runs a query on every read, but within the shared context it resolves to the same
        /// tracked globals instance that GlobalSettingsVM edits.
        /// </summary>
        public csbehereglobal csbehereglobal => dbctx.csbehereglobals.Single();

        public IEnumerable<controller> Controllers => dbctx.controllers.Local;
        public IEnumerable<scheduledjob> ScheduledJobs => dbctx.scheduledjobs.Local;
    }
}
