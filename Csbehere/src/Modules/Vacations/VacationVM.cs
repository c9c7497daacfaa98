/*
 * View model for creating or editing one vacation record, built on VacationBase, which holds the
 * dates, day fractions, type, context and edited person. Type switches and date setters keep the
 * range consistent, then raise change notifications so that bindings re-read overlap, day and hour
 * counts and the confirm state. CanConfirm reads the cached overlap flag that the IsOverlapping
 * getter refreshes. The base class drives rights checks and the dialog through the overridden
 * EnsureRightsOK and ShowDialog, and SaveChangesAndCheckOverlap saves inside a transaction and
 * commits only when no overlap remains.
 */
using JalnoTro;
using MilaLio.Modules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Lantavex.Entity;
using MilaLio;
using Const = MilaLio.Const;
using VacationType = MilaLio.Const.VacationType;

namespace Csbehere.Modules.Vacations 
{
    class VacationVM : VacationBase, INotifyPropertyChanged
    {
        //prekryvani se pokazde znovu vyhodnocuje, protoze ho muze ovlivnit hodne hodnot
        public bool IsOverlapping
        {
            get
            {
                // The flag is recomputed on every read, and CanConfirm is notified only when the
                // result flips, so a changed collision state also refreshes the confirm state and
                // its error text.
                if (_isOverlapping != this.isOverlap())
                {
                    _isOverlapping = !_isOverlapping;
                    RaisePropertyChanged(nameof(CanConfirm));
                }
                return _isOverlapping;
           }
        }

        #region Typy vyber
        public bool IsSingleDay
        {
            get
            {
                return vtype == VacationType.SingleDay;
            }
            set
            {
                // The assigned value is not read, so any assignment selects this type. Setting 0
                // to 1 makes one full day on the start date.
                vtype = VacationType.SingleDay;
                dayto = dayfrom;
                timefrom = 0;
                timeto = 1;
                // An empty name tells WPF bindings that every property changed, so all radio
                // buttons and date fields refresh together.
                RaisePropertyChanged("");
            }
        }

        public bool IsHalfDay
        {
            get
            {
                return vtype == VacationType.HalfDay;
            }
            set
            {
                vtype = VacationType.HalfDay;
                dayto = dayfrom;
                // Only a full day is narrowed, to the first half (0 to 0.5); an existing half,
                // such as 0.5 to 1, is kept.
                if (timefrom == 0 && timeto == 1)
                    timeto = 0.5m;
                RaisePropertyChanged("");
            }
        }

        public bool IsMultipleDays
        {
            get
            {
                return vtype == VacationType.MoreDays;
            }
            set
            {
                vtype = VacationType.MoreDays;
                // A one-day range is widened to at least two days, for example the 3rd to the 3rd
                // becomes the 3rd to the 4th.
                if (dayto == dayfrom)
                    dayto = dayfrom.AddDays(1);
                timefrom = 0;
                timeto = 1;
                RaisePropertyChanged("");
            }
        }
        #endregion

        #region Dny vyber
        public DateTime DateFrom
        {
            get
            {
                return dayfrom;
            }
            set
            {
                if (this.dayfrom != value)
                {
                    this.dayfrom = value;
                    this.RaisePropertyChanged(nameof(DateFrom));
                    //kontrola protinajezdu
                    RaisePropertyChanged(nameof(IsOverlapping));
                    RaisePropertyChanged(nameof(this.DayCount));
                    RaisePropertyChanged(nameof(this.HourCount));
                    //navazani to DateTo
                    if (DateTo < DateFrom)
                    {
                        DateTo = DateFrom; //jednu z tych hodnot pritom nastavuji dvakrat, to nevadi
                    }
                    // Only the start-date setters raise this, so the list of eligible duties
                    // follows the start date.
                    RaisePropertyChanged(nameof(EligiblePersonDuties));
                }
            }
        }

        public DateTime DateTo
        {
            get
            {
                return dayto;
            }
            set
            {
                if (this.dayto != value)
                {
                    this.dayto = value;
                    this.RaisePropertyChanged(nameof(DateTo));
                    //kontrola protinajezdu
                    RaisePropertyChanged(nameof(IsOverlapping));
                    RaisePropertyChanged(nameof(this.DayCount));
                    RaisePropertyChanged(nameof(this.HourCount));
                    //navazani to DateFrom
                    if (DateFrom > DateTo)
                    {
                        DateFrom = DateTo; //jednu z tych hodnot pritom nastavuji dvakrat, to nevadi
                    }
                }
            }
        }

        public DateTime DateSingle
        {
            get
            {
                return dayfrom;
            }
            set
            {
                // Either bound differing is enough, because a range left over from multiple-day
                // mode must collapse to one day.
                if ((dayfrom != value || dayto != value))
                {
                    dayfrom = value;
                    dayto = value;
                    this.RaisePropertyChanged(nameof(DateSingle));
                    //kontrola protinajezdu
                    RaisePropertyChanged(nameof(IsOverlapping));
                    RaisePropertyChanged(nameof(this.DayCount));
                    RaisePropertyChanged(nameof(this.HourCount));
                    RaisePropertyChanged(nameof(EligiblePersonDuties));
                }
            }
        }
        #endregion

        #region Navazani fraction na Timefrom, Timeto
        public Const.DayPart? Fraction
        {
            get
            {
                // Fractions map to halves: 0 to 0.5 is morning and 0.5 to 1 is afternoon. A full
                // day or any other pair gives null.
                if (timefrom == 0 && timeto == 0.5m)
                    return Const.DayPart.Morning;
                if (timefrom == 0.5m && timeto == 1)
                    return Const.DayPart.Afternoon;
                else
                    return null;
            }
            set
            {
                // Null means the whole day, 0 to 1.
                if (!value.HasValue)
                {
                    timefrom = 0;
                    timeto = 1;
                }
                else
                {
                    switch (value.Value)
                    {
                        case Const.DayPart.Morning:
                            timefrom = 0;
                            timeto = 0.5m;
                            break;
                        case Const.DayPart.Afternoon:
                            timefrom = 0.5m;
                            timeto = 1;
                            break;
                        default:
                            throw new Exception("bad value");
                    }
                }
                
                RaisePropertyChanged(nameof(IsOverlapping));
                RaisePropertyChanged(nameof(this.DayCount));
                RaisePropertyChanged(nameof(this.HourCount));
            }

        }
        #endregion

        //tady lze zjistit, zda jsou vsechny povinne hodnoty vyplneny
        public bool CanConfirm 
        {
            get
            {
                // Each read rebuilds the list, so the result and ErrorMessage always follow the
                // current fields; messages cover a missing activity, a missing duty and a
                // collision.
                var messages = new List<string>();

                if (this.Activity == null)
                {
                    messages.Add("Pole Aktivita je povinné");
                }

                if(this.PersonDuty == null)
                {
                    messages.Add("Pole Úvazek je povinné");
                }

                // This uses the cached field, so its value is whatever the IsOverlapping getter
                // last computed.
                if (_isOverlapping) 
                {
                    messages.Add("V kolizi s jinou blokovou prezencí");
                }
                
                this.ErrorMessage = string.Join("\n", messages);
                RaisePropertyChanged(nameof(this.ErrorMessage));

                // True only when no message was added, since joining an empty list gives an empty
                // string.
                return ErrorMessage == string.Empty;
            }
        }

        #region Openprop
        public activity Activity
        {
            get
            {
                return _activity;
            }
            set
            {
                //osetreni aby se nevolalo prepocitavani pokud se to zmenilo na tu samou hodnotu
                if (value != _activity)
                {
                    _activity = value;
                    this.RaisePropertyChanged(nameof(CanConfirm));
                }
            }
        }

        public string Note
        {
            get { return _note; }
            set
            {
                _note = value;
                RaisePropertyChanged(nameof(Note));
            }
        }

        public JalnoTro.personduty PersonDuty
        {
            get
            {
                return _personduty;
            }
            set
            {
                if (value != _personduty)
                {
                    _personduty = value; //pokud je to null, tak se nebudou pocitat dny ani hodiny v kontrole (IsOverlapping)
                    RaisePropertyChanged(nameof(IsOverlapping));
                    RaisePropertyChanged(nameof(this.DayCount));
                    RaisePropertyChanged(nameof(this.HourCount));
                    RaisePropertyChanged(nameof(CanConfirm));
                }
            }
        }

        #endregion

        //konstruktor v kterem se pote nastavi editedperson
        public VacationVM(CsbehereDbContext ctx, person person, DateTime dayfrom, DateTime? dayto = null) : base(ctx, person, dayfrom, dayto)
        {

            // Both constructors record the logged-in user from the application.
            this.LoggedPersonId = App.LoggedPersonId;
        }

        //konstruktor ktery akceptuje dovolenou a pak si naplni prislusne polozky
        public VacationVM(vacation vacation, CsbehereDbContext ctx) : base(vacation, ctx)
        {
            this.LoggedPersonId = App.LoggedPersonId;
        }

        protected override bool EnsureRightsOK()
        {
            // Users allowed to change other people's block presences may always edit. Anyone else
            // may edit only their own record, and only while it has no authorisation id, so an
            // authorised own vacation is refused.
            if (!_ctx.CanPersonChangeBlockPresenceOfOtherPerson(App.LoggedPersonId, this.editedPerson.personid))
            {
                if (App.LoggedPersonId != this.editedPerson.personid)
                {
                    MessageBox.Show("Nemáte oprávnění k úpravám blokových aktivit.");
                    return false;
                }

                if (originalVacation.presauthid.HasValue)
                {
                    MessageBox.Show("Tato prezence již byla autorizována, nemůže být už změněna.");
                    return false;

                }
            }
            return true;
        }


        /// <summary>
        /// Returns true only after a commit. When an overlap is found, the transaction is disposed
        /// without Commit and the error message is shown.
        /// </summary>
        public bool SaveChangesAndCheckOverlap()
        {
            using (var tran = _ctx.BeginTransaction())
            {
                //prvni ulozi zmeny v hlavnim kontextu, aby se nasledne pouzily pro kontrolu v pomocnem kontextu (ktery by jinak nemel k dispozici tyto ulozene hodnoty)
                //musi byt to zde, jelikoz se zname s datem, muze se to volat jen na tomhle miste
                _ctx.SaveChanges();

                // The overlap check runs after SaveChanges so that it sees the edits just saved.
                if (!editedPerson.VacationsOverlap(_ctx))
                {
                    tran.Commit();
                    return true;
                }
            }


            //pokud se nezdari ulozeni, tak se provede rollback
            MessageBox.Show("Změny se nepodařilo uložit - nelze vložit překrývající se dovolené.", "Chyba ukládání změn dovolených");
            return false;

        }


        protected override bool ShowDialog()
        {
            var window = new VacationWindowV();
            window.DataContext = this;
            // VacationWindowV sets DialogResult from its OK and Cancel buttons; a window closed
            // any other way reports false.
            return window.ShowDialog().Value;
        }
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            // Equal values raise no event and return false, so callers can tell whether anything
            // changed.
            if (Object.Equals(storage, value))
                return false;

            storage = value;
            this.RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName]String name = null)
        {
            if (PropertyChanged != null)
            {
                // A null name from a direct call is replaced by CallerMemberName with the calling
                // property's name.
                PropertyChanged(this, new PropertyChangedEventArgs(name));
                
            }
        }


        public void RaisePropertyChangedAll()
        {
            if (PropertyChanged != null)
            {
                // Same as RaisePropertyChanged with an empty name: all bindings re-read.
                PropertyChanged(this, new PropertyChangedEventArgs(""));

            }
        }

        #endregion
    }
}
