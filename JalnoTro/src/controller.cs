/*
 * Models a controller with its scalar settings, nine related collections and a week schedule
 * reference, keyed by controllerid. The constructor fills every collection with an empty
 * ObservableCollection, so a new instance can be added to straight away. CloneFrom copies
 * favourites, role links, two report settings and the settings of devices of one device tech id
 * from another controller, rebuilding each device key around this controller's serial number.
 * SerialComparer gives a second notion of equality, by serial number bytes, that is separate from
 * the id-based KeyEquals and GetKeyComparer.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Lantavex.Base;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lantavex.Entity;
using System.Linq;
using JalnoTro;
using System.Linq.Expressions;

namespace JalnoTro
{
    [MetadataType(typeof(namedMetadataBase))]
    public class controller : BaseModel, IKeyEquatable<controller>, IComparableByKey<controller>
    {
        private int _controllerid;
        private string _name;
        /// <summary>
        /// Raw serial bytes; CloneFrom uses their length and contents to build device keys, and
        /// SerialComparer compares them byte by byte.
        /// </summary>
        private byte[] _serialnr;
        private bool _reportnotresponding;
        private string _externalid;
        private bool _signalsdirty;
        private string _reportmissingsdemail;
        private bool _notifyifoffline;
        /// <summary>
        /// Nullable, so a controller need not have a door-open schedule; the weekschedule reference
        /// below is a separate property, and nothing here keeps the two in step.
        /// </summary>
        private int? _dooropenweekscheduleid;
        private ICollection<authentdevice> _authentdevices;
        private ICollection<controllerwakeup> _controllerwakeups;
        private ICollection<rolecontroller> _rolecontrollers;
        private ICollection<personcontrollerfavourite> _personcontrollerfavourites;
        private ICollection<controllerdoorstate> _controllerdoorstates;
        private ICollection<controllerlog> _controllerlogs;
        private ICollection<discardedsdentry> _discardedsdentries;
        private ICollection<personsettingscontroller> _personsettingscontrollers;
        private weekschedule _weekschedule;
        private ICollection<dooropening> _dooropenings;

        /// <summary>
        /// Only the collections are initialised; weekschedule and all scalars keep their defaults,
        /// so serialnr starts out null.
        /// </summary>
        public controller()
        {
            authentdevices = new ObservableCollection<authentdevice>();
            controllerwakeups = new ObservableCollection<controllerwakeup>();
            rolecontrollers = new ObservableCollection<rolecontroller>();
            personcontrollerfavourites = new ObservableCollection<personcontrollerfavourite>();
            controllerdoorstates = new ObservableCollection<controllerdoorstate>();
            controllerlogs = new ObservableCollection<controllerlog>();
            discardedsdentries = new ObservableCollection<discardedsdentry>();
            personsettingscontrollers = new ObservableCollection<personsettingscontroller>();
            dooropenings = new ObservableCollection<dooropening>();
        }

        public int controllerid
        {
            get
            {
                return _controllerid;
            }
            set
            {
                SetProperty(ref _controllerid, value, "controllerid");
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, "name");
            }
        }

        public byte[] serialnr
        {
            get
            {
                return _serialnr;
            }
            set
            {
                SetProperty(ref _serialnr, value, "serialnr");
            }
        }

        public bool reportnotresponding
        {
            get
            {
                return _reportnotresponding;
            }
            set
            {
                SetProperty(ref _reportnotresponding, value, "reportnotresponding");
            }
        }

        public string externalid
        {
            get
            {
                return _externalid;
            }
            set
            {
                SetProperty(ref _externalid, value, "externalid");
            }
        }

        public bool signalsdirty
        {
            get
            {
                return _signalsdirty;
            }
            set
            {
                SetProperty(ref _signalsdirty, value, "signalsdirty");
            }
        }

        public string reportmissingsdemail
        {
            get
            {
                return _reportmissingsdemail;
            }
            set
            {
                SetProperty(ref _reportmissingsdemail, value, "reportmissingsdemail");
            }
        }

        public bool notifyifoffline
        {
            get
            {
                return _notifyifoffline;
            }
            set
            {
                SetProperty(ref _notifyifoffline, value, "notifyifoffline");
            }
        }

        public int? dooropenweekscheduleid
        {
            get
            {
                return _dooropenweekscheduleid;
            }
            set
            {
                SetProperty(ref _dooropenweekscheduleid, value, "dooropenweekscheduleid");
            }
        }

        /// <summary>
        /// The setter accepts any ICollection, null included, so the non-null state set up by the
        /// constructor holds only until a caller replaces it.
        /// </summary>
        public virtual ICollection<authentdevice> authentdevices
        {
            get
            {
                return _authentdevices;
            }
            set
            {
                SetProperty(ref _authentdevices, value, "authentdevices");
            }
        }

        public virtual ICollection<controllerwakeup> controllerwakeups
        {
            get
            {
                return _controllerwakeups;
            }
            set
            {
                SetProperty(ref _controllerwakeups, value, "controllerwakeups");
            }
        }

        public virtual ICollection<rolecontroller> rolecontrollers
        {
            get
            {
                return _rolecontrollers;
            }
            set
            {
                SetProperty(ref _rolecontrollers, value, "rolecontrollers");
            }
        }

        public virtual ICollection<personcontrollerfavourite> personcontrollerfavourites
        {
            get
            {
                return _personcontrollerfavourites;
            }
            set
            {
                SetProperty(ref _personcontrollerfavourites, value, "personcontrollerfavourites");
            }
        }

        public virtual ICollection<controllerdoorstate> controllerdoorstates
        {
            get
            {
                return _controllerdoorstates;
            }
            set
            {
                SetProperty(ref _controllerdoorstates, value, "controllerdoorstates");
            }
        }

        public virtual ICollection<controllerlog> controllerlogs
        {
            get
            {
                return _controllerlogs;
            }
            set
            {
                SetProperty(ref _controllerlogs, value, "controllerlogs");
            }
        }

        public virtual ICollection<discardedsdentry> discardedsdentries
        {
            get
            {
                return _discardedsdentries;
            }
            set
            {
                SetProperty(ref _discardedsdentries, value, "discardedsdentries");
            }
        }

        public virtual ICollection<personsettingscontroller> personsettingscontrollers
        {
            get
            {
                return _personsettingscontrollers;
            }
            set
            {
                SetProperty(ref _personsettingscontrollers, value, "personsettingscontrollers");
            }
        }

        public virtual weekschedule weekschedule
        {
            get
            {
                return _weekschedule;
            }
            set
            {
                SetProperty(ref _weekschedule, value, "weekschedule");
            }
        }

        public virtual ICollection<dooropening> dooropenings
        {
            get
            {
                return _dooropenings;
            }
            set
            {
                SetProperty(ref _dooropenings, value, "dooropenings");
            }
        }

        /// <summary>
        /// Compares ids only, so two unsaved controllers that both still have controllerid 0 count
        /// as equal; other must not be null.
        /// </summary>
        public bool KeyEquals(controller other)
        {
            return this.controllerid == other.controllerid;
        }

        public Expression<Func<controller, bool>> GetKeyComparer()
        {
            // Captures this, so the id is read when the expression runs; like KeyEquals it ignores
            // serialnr.
            return other => this.controllerid == other.controllerid;
        }

        /// <summary>
    /// Сравнение контроллеров по серийному номеру
    /// </summary>
        public static IEqualityComparer<controller> SerialComparer { get; private set; } = new ArrayEqualityComparer();

        /// <summary>
    /// Перенос настроек контроллера из source.
    /// </summary>
        public void CloneFrom(controller source)
        {
            // Добавляем строки, которых ещё нет у этого контроллера:
            foreach (var pcfToAdd in source.personcontrollerfavourites)
            {
                // Favourites already present for the same personid are kept as they are, not
                // overwritten; only persons with no favourite here get a new one, with openTime
                // and person copied from the source.
                if (!this.personcontrollerfavourites.Any(pcf => pcf.personid == pcfToAdd.personid))
                {
                    // A new object is created rather than moving pcfToAdd, so the source row is
                    // not reassigned to this controller.
                    this.personcontrollerfavourites.Add(new personcontrollerfavourite()
                    {
                        openTime = pcfToAdd.openTime,
                        person = pcfToAdd.person
                    });
                }
            }

            // Runs after the copy loop and empties the source's favourites, so the caller's source
            // controller loses them; moving this line before the loop would leave nothing to copy.
            source.personcontrollerfavourites.Clear();
            // Of the scalar settings only these two are taken over; name, externalid, serialnr,
            // notifyifoffline and dooropenweekscheduleid keep this controller's values.
            this.reportmissingsdemail = source.reportmissingsdemail;
            this.reportnotresponding = source.reportnotresponding;
            // Unlike favourites, role links are replaced wholesale: this controller's list is
            // cleared and rebuilt from new objects, while the source's own list is left intact.
            this.rolecontrollers.Clear();
            foreach (var rolecontroller in source.rolecontrollers)
            {
                var myRolecontroller = new rolecontroller()
                {
                    canOpenDoor = rolecontroller.canOpenDoor,
                    role = rolecontroller.role
                };
                this.rolecontrollers.Add(myRolecontroller);
            }

            // Берём устройства LantaVex пришедшей модели и сохраняем их настройки в authentdevices.
            foreach (var ad in source.authentdevices.Where(ad => ad.devicetechid == DeviceTechId.Lantavex))
            {
                // Rebuilds the device key for this controller: the first source.serialnr.Length
                // bytes of the source key are dropped and this serialnr is put in front. Example:
                // source serial [1,2], device key [1,2,5] and this serial [7,8] give [7,8,5]. Both
                // serials and the key must be non-null, and the dropped bytes are not checked
                // against the source serial.
                var serialtofind = this.serialnr.Concat(ad.keybinarydata1.Skip(source.serialnr.Length)).ToArray();
                // SingleOrDefault throws InvalidOperationException if this controller has two
                // devices with the same tech id and key; devices here that have no source
                // counterpart are never touched or removed.
                var myAuthentdevice = this.authentdevices.SingleOrDefault(ad2 => ad2.devicetechid == ad.devicetechid && ad2.keybinarydata1.SequenceEqual(serialtofind));
                if (myAuthentdevice == null)
                {
                    // Only a newly created device takes the source name; a matched existing device
                    // keeps its own name.
                    myAuthentdevice = new authentdevice()
                    {
                        devicetechid = DeviceTechId.Lantavex,
                        keybinarydata1 = serialtofind,
                        name = ad.name,
                        address = ""
                    };
                    this.authentdevices.Add(myAuthentdevice);
                }

                // From here on, every setting is copied onto the found or new device, so an
                // existing match is overwritten rather than merged.
                myAuthentdevice.activitymode = ad.activitymode;
                // Activities are cleared and recreated as new objects carrying activity and
                // priority, so the source device keeps its own activity rows.
                myAuthentdevice.authentdevactivities.Clear();
                foreach (var authentdevactivity in ad.authentdevactivities)
                {
                    var myAuthentdevactivity = new authentdevactivity()
                    {
                        activity = authentdevactivity.activity,
                        priority = authentdevactivity.priority
                    };
                    myAuthentdevice.authentdevactivities.Add(myAuthentdevactivity);
                }

                myAuthentdevice.devicegroup = ad.devicegroup;
                myAuthentdevice.fromarea = ad.fromarea;
                myAuthentdevice.personmails.Clear();
                // Here the same personmail objects are added, not copies, and the source device's
                // personmails is not cleared, so each instance then sits in both collections.
                foreach (var personmail in ad.personmails)
                {
                    myAuthentdevice.personmails.Add(personmail);
                }

                myAuthentdevice.roledevices.Clear();
                // Role-device rows are rebuilt as new objects carrying accesstype, role, the week
                // and advanced schedules and the advanced schedule reference date.
                foreach (var roledevice in ad.roledevices)
                {
                    var roledevicea = new roledevice()
                    {
                        accesstype = roledevice.accesstype,
                        role = roledevice.role,
                        weekschedule = roledevice.weekschedule,
                        advancedschedule = roledevice.advancedschedule,
                        advancedschedulerefdate = roledevice.advancedschedulerefdate
                    };
                    myAuthentdevice.roledevices.Add(roledevicea);
                }

                myAuthentdevice.toarea = ad.toarea;
            }
        }

        /// <summary>
    /// Компаратор контроллеров по серийному номеру.
    /// </summary>
        private class ArrayEqualityComparer : IEqualityComparer<controller>
        {
            /// <summary>
            /// Compares controllers by serial bytes only, ignoring controllerid and every other
            /// property.
            /// </summary>
            public bool Equals(controller x, controller y)
            {
                // Either argument being null gives false, even when both are null.
                if (x == null || y == null)
                {
                    return false;
                }

                // The array reference check also makes two controllers whose serialnr are both
                // null equal, because null == null.
                if (object.ReferenceEquals(x, y) || x.serialnr == y.serialnr)  // если это один и тот же объект или они ссылаются на один и тот же массив -- то они равны точно
                {
                    return true;
                }

                // Reached only when the arrays differ by reference, so one null serial against a
                // non-null one is unequal.
                if (x.serialnr == null || y.serialnr == null)
                {
                    return false;
                }

                if (x.serialnr.Length != y.serialnr.Length)
                {
                    return false; // если длины массивов разные -- то эти массивы однозначно не равны
                }

                // Example: [1,2,5] and a separate array [1,2,5] are equal here, though their
                // references differ.
                return x.serialnr.SequenceEqual(y.serialnr); // перебираем все байты в этих массивах
            }

            // Получение HashCode по serialnr
            public int GetHashCode(controller ctrl)
            {
                // A null controller and a null serial both hash to 0, which agrees with Equals
                // treating two null serials as equal.
                if (ctrl?.serialnr == null)
                {
                    return 0;
                }

                var hash = 23;
                foreach (var b in ctrl.serialnr)
                {
                    // Byte.GetHashCode returns the byte value, so [1,2] hashes to (23*31+1)*31+2 =
                    // 22136, and equal byte sequences always give equal hashes. In the default
                    // unchecked context, long serials make the product wrap around instead of
                    // throwing.
                    hash = (hash * 31) + b.GetHashCode();
                }

                return hash;
            }
        }
    }
}
