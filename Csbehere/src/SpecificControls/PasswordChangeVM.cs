/*
 * A view model for a password change form that owns its own database context for its whole
 * lifetime. The Person setter reloads the given person through that context by id, so that the
 * password change is tracked and saved by it. The view hands over its three password boxes by
 * running the three capture commands, and their passwords are read only when ChangePasswordCommand
 * runs. That command checks its conditions in order, and only when all of them pass does it set
 * the password, save, and invoke the callback.
 */
using JalnoTro;
using Lantavex.UI.Generic;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csbehere.SpecificControls
{
    public sealed class PasswordChangeVM : IDisposable
    {
        /// <summary>
        /// The person loaded through this context must also be saved through it; the context is
        /// released only in Dispose.
        /// </summary>
        CsbehereDbContext dbctx = new CsbehereDbContext();

        person _person;
        /// <summary>
        /// Setter of person. Passed person is not dbcontext-controlled, so we must create controlled instance...
        /// </summary>
        public person Person { set {
                if (value == null)
                {
                    _person = null;
                    return;
                }
                // If no row has this personid, SingleOrDefault yields null, and the change command
                // then refuses just as for a null person; more than one match would throw.
                _person = dbctx.persons.SingleOrDefault(p => p.personid == value.personid);
            } }

        /// <summary>
        /// Invoked only after SaveChanges has returned, so it never runs for a rejected attempt.
        /// </summary>
        public Action PasswordChangedCallback { get; set; }

        PasswordBox passwordBoxOld;
        RelayCommand<PasswordBox> passwordOldChanged;
        public RelayCommand<PasswordBox> PasswordOldChanged
        {
            get
            {
                if (passwordOldChanged == null)
                    passwordOldChanged = new RelayCommand<PasswordBox>((pb) =>
                    {
                        // Only the box reference is kept, so the password typed at click time is
                        // the one that is read, not the one typed when this command ran.
                        passwordBoxOld = pb;
                    });
                return passwordOldChanged;
            }
        }

        PasswordBox passwordBox1;
        RelayCommand<PasswordBox> password1Changed;
        public RelayCommand<PasswordBox> Password1Changed
        {
            get
            {
                if (password1Changed == null)
                    password1Changed = new RelayCommand<PasswordBox>((pb) =>
                    {
                        passwordBox1 = pb;
                    });
                return password1Changed;
            }
        }

        PasswordBox passwordBox2;
        RelayCommand<PasswordBox> password2Changed;
        public RelayCommand<PasswordBox> Password2Changed
        {
            get
            {
                if (password2Changed == null)
                    password2Changed = new RelayCommand<PasswordBox>((pb) =>
                    {
                        passwordBox2 = pb;
                    });
                return password2Changed;
            }
        }

        RelayCommand<object> _changePasswordCommand;
        public RelayCommand<object> ChangePasswordCommand
        {
            get
            {
                // Created on the first get and reused after that.
                return _changePasswordCommand ?? (_changePasswordCommand = new RelayCommand<object>((o) =>
                {
                    // The first failing check shows its message and stops the command, so nothing
                    // is changed or saved for that attempt.
                    if (_person == null)
                        MessageBox.Show("Heslo superuživatele nelze měnit");
                    else
                        if (passwordBox1 == null || passwordBox2 == null || passwordBoxOld == null)
                        MessageBox.Show("Nejsou zadána všechna hesla");
                    else
                        if (!_person.PasswordValid(passwordBoxOld.Password))
                        MessageBox.Show("Původní heslo nesouhlasí");
                    else
                        if (passwordBox1.Password != passwordBox2.Password)
                        MessageBox.Show("Nová hesla nesouhlasí");
                    else
                    {
                        _person.SetPassword(passwordBox1.Password);
                        dbctx.SaveChanges();
                        PasswordChangedCallback?.Invoke();
                    }
                }));
            }
        }

        /// <summary>
        /// After this, the commands must not be run, because they use the released context.
        /// </summary>
        public void Dispose() //it would be much nicer to have dbcontext created elementwise (converters), but we have a lot of details here...
        {
            dbctx.Dispose();
        }
    }
}
