/*
 * Terminal entity with display settings, an administration PIN and collections of authentication
 * devices, buttons and person settings, plus a Duplicate that copies it within a target context.
 * Duplicate adds an empty terminal to targetcontext.terminals first, then loads the source by
 * terminalid from that same context and copies name, PIN, colors and font onto the copy. It then
 * rebuilds each button with its activity links and returns the copy unsaved. The constructor
 * creates the empty collections that Duplicate fills. Identity is terminalid alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Lantavex.Entity;
using Lantavex.Base;


namespace JalnoTro
{
    public class terminal : BaseModel, IDuplicatable<CsbehereDbContext, terminal>, IKeyEquatable<terminal>, IComparableByKey<terminal>
    {
        /// <summary>
        /// Backing fields; each is set only through its property's SetProperty call, which receives
        /// the property name as a string.
        /// </summary>
        private int _terminalid;
        private string _name;
        private string _address;
        private string _administrationpin;
        /// <summary>
        /// Colors are stored as int values and copied unchanged by Duplicate.
        /// </summary>
        private int _openpopupbackgroundcolor;
        private int _openpopupfontcolor;
        private string _shortcut;
        private string _fontfamily;
        private string _externalid;
        private int _backgroundcolor;
        private ICollection<authentdevice> _authentdevices;
        private ICollection<terminal_buttons> _terminal_buttons;
        private ICollection<personsettingsterminal> _personsettingsterminals;

        /// <summary>
        /// Provede dublikaci terminalu - oznaceni duplikatu prefixem a zakladnimi hodnotami . Tlacitka jsou kopirovana
        /// i s prirazenymi aktivitami, ale bez vazeb na identifikacni metody
        /// </summary>
        /// <returns>Novy terminal v targetcontext s kopirovanymi vlastnostmi (prirazen do targetcontext.terminals)</returns>
        public terminal Duplicate(
            CsbehereDbContext targetcontext)
        {            
            // The copy is registered in the context before any value is set, so when the source
            // lookup below throws, this empty terminal stays added to targetcontext.
            var nterminal = new terminal();
            targetcontext.terminals.Add(nterminal); //vlozi se do databazoveho kontextu

            // Values come from the row found in targetcontext by this.terminalid, not from this
            // object's fields, so the terminal must exist in that context.
            var terminal = targetcontext.terminals.Find(terminalid);

            if (terminal == null) throw new ApplicationException("Vybrany terminal uz nebyl nalezen...?!");

            // Example: "Gate A" becomes "Gate A - kopie", a suffix where team.Duplicate uses a
            // prefix.
            nterminal.name = terminal.name + " - kopie";
            nterminal.administrationpin = terminal.administrationpin;
            nterminal.backgroundcolor = terminal.backgroundcolor;
            nterminal.fontfamily = terminal.fontfamily;
            // Address is cleared to an empty string; shortcut and externalid are not set and stay
            // null.
            nterminal.address = "";

            nterminal.openpopupbackgroundcolor = terminal.openpopupbackgroundcolor;
            nterminal.openpopupfontcolor = terminal.openpopupfontcolor;



            //kopie tlacitek terminalu
            foreach (var tbut
                in terminal.terminal_buttons)
            {
                // Each new button copies the listed fields only; terminalid and areaid are not
                // set, area is the same object as on the source, and the other collections start
                // empty.
                var terminal_buttons =
                    new terminal_buttons
                    {
                        area = tbut.area,
                        backgroundcolor = tbut.backgroundcolor,
                        caption = tbut.caption,
                        fontcolor = tbut.fontcolor,
                        highlightbegin = tbut.highlightbegin,
                        highlightbordercolor = tbut.highlightbordercolor,
                        highlightend = tbut.highlightend,
                        ordernr = tbut.ordernr,
                        place = tbut.place,
                        buttontype = tbut.buttontype,
                        url = tbut.url,
                    }; //vytvori se novy zaznam


                // Activity links are new rows that point to the same activity objects and keep
                // their ordernr.
                foreach (var terminalbuttonactivity
                    in tbut.terminalbuttonactivities)
                    terminal_buttons.terminalbuttonactivities.Add(new terminalbuttonactivity
                    {
                        activity = terminalbuttonactivity.activity,
                        ordernr = terminalbuttonactivity.ordernr
                    });
                // Adding to nterminal.terminal_buttons is what links the new button to the copy.
                nterminal.terminal_buttons.Add(terminal_buttons);
            }

            return nterminal;
        }

        /// <summary>
        /// Empty collections let Duplicate call Add on nterminal.terminal_buttons immediately.
        /// </summary>
        public terminal()
        {
            authentdevices = new ObservableCollection<authentdevice>();
            this.terminal_buttons = new ObservableCollection<terminal_buttons>();
            personsettingsterminals = new ObservableCollection<personsettingsterminal>();
        }

        /// <summary>
        /// Primary key; KeyEquals and GetKeyComparer compare only this value, and Duplicate passes
        /// it to Find.
        /// </summary>
        public int terminalid
        {
            get { return _terminalid; }
            set { SetProperty(ref _terminalid, value, "terminalid"); }
        }

        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value, "name"); }
        }

        public string address
        {
            get { return _address; }
            set { SetProperty(ref _address, value, "address"); }
        }

        public string administrationpin
        {
            get { return _administrationpin; }
            set { SetProperty(ref _administrationpin, value, "administrationpin"); }
        }

        public int openpopupbackgroundcolor
        {
            get { return _openpopupbackgroundcolor; }
            set { SetProperty(ref _openpopupbackgroundcolor, value, "openpopupbackgroundcolor"); }
        }

        public int openpopupfontcolor
        {
            get { return _openpopupfontcolor; }
            set { SetProperty(ref _openpopupfontcolor, value, "openpopupfontcolor"); }
        }

        public string shortcut
        {
            get { return _shortcut; }
            set { SetProperty(ref _shortcut, value, "shortcut"); }
        }

        public string fontfamily
        {
            get { return _fontfamily; }
            set { SetProperty(ref _fontfamily, value, "fontfamily"); }
        }

        public string externalid
        {
            get { return _externalid; }
            set { SetProperty(ref _externalid, value, "externalid"); }
        }

        public int backgroundcolor
        {
            get { return _backgroundcolor; }
            set { SetProperty(ref _backgroundcolor, value, "backgroundcolor"); }
        }

        public virtual ICollection<authentdevice> authentdevices
        {
            get { return _authentdevices; }
            set { SetProperty(ref _authentdevices, value, "authentdevices"); }
        }

        public virtual ICollection<terminal_buttons> terminal_buttons
        {
            get { return _terminal_buttons; }
            set { SetProperty(ref _terminal_buttons, value, "terminal_buttons"); }
        }

        public virtual ICollection<personsettingsterminal> personsettingsterminals
        {
            get { return _personsettingsterminals; }
            set { SetProperty(ref _personsettingsterminals, value, "personsettingsterminals"); }
        }

        #region IKeyEquitable_Generated
        /// <summary>
        /// Porovnani dvou tabulkovych objektu cyp na rovnost primarnich klicu 
        /// </summary>
        /// <param name="other">cyp s kterym chci provest porovnani</param>
        public bool KeyEquals(terminal other)
        {
            // A null other throws when its terminalid is read; two unsaved terminals with
            // terminalid 0 compare equal.
            return this.terminalid == other.terminalid;
        }

        public Expression<Func<terminal, bool>> GetKeyComparer()
        {
            // The lambda captures this instance, so terminalid is read when the expression runs or
            // is translated.
            return other => this.terminalid == other.terminalid;
        }
        #endregion

    }
}
