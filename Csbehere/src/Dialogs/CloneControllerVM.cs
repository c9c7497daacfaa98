/*
 * Lets the user pick a source controller whose settings are copied onto a fixed target controller.
 * The constructor loads the target and a list of all controllers sorted by name. The two selection
 * setters re-raise InputOK and InputErrorMessage so the dialog can enable its action and show why
 * input is rejected. ProcessClone then copies and saves the data in a fresh database context.
 */
using JalnoTro;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.Dialogs
{
    class CloneControllerVM : Lantavex.Base.VMBase
    {
        private controller targetController;
        public controller TargetController
        {
            get { return targetController; }
            set
            {
                // InputOK and InputErrorMessage are derived from both selections, so they are
                // re-raised whenever a selection is set.
                SetProperty(ref targetController, value);
                RaisePropertyChanged("InputOK");
                RaisePropertyChanged("InputErrorMessage");
            }
        }

        private controller sourceController;
        public controller SourceController
        {
            get { return sourceController; }
            set
            {
                SetProperty(ref sourceController, value);
                RaisePropertyChanged("InputOK");
                RaisePropertyChanged("InputErrorMessage");
            }
        }

        public List<controller> Controllers { get; }

        public CloneControllerVM(int targetcontrollerid)
        {
            using (CsbehereDbContext con = new CsbehereDbContext())
            {
                // Single throws if no controller, or more than one, has this id.
                this.TargetController = con.controllers.Single(c => c.controllerid == targetcontrollerid);
                this.Controllers = con.controllers.OrderBy(c => c.name).ToList();
            }
        }

        public bool InputOK
        {
            get
            {
                // Compares by reference, so the source and target count as equal only when they
                // are the same object instance.
                return TargetController != null
                    && SourceController != null
                    && SourceController != TargetController;
            }
        }

        public string InputErrorMessage
        {
            get
            {
                // Checks run in the same order as InputOK and return null only when InputOK is
                // true.
                if (TargetController == null)
                {
                    return "Není vybrán cíl";
                }
                if (SourceController == null)
                {
                    return "Není vybrán zdroj";
                }
                if (SourceController == TargetController)
                {
                    return "Cíl je shodný se zdrojem";
                }
                return null;
            }
        }

        /// <summary>
        /// Callers should check InputOK first, because a null selection makes the id lookup fail.
        /// Both controllers are loaded again by id in this context, so the changes CloneFrom makes
        /// are tracked and written by SaveChanges.
        /// </summary>
        internal void ProcessClone()
        {
            using (CsbehereDbContext con = new CsbehereDbContext())
            {
                var target = con.controllers.Single(c => c.controllerid == TargetController.controllerid);
                var source = con.controllers.Single(c => c.controllerid == SourceController.controllerid);
                target.CloneFrom(source);
                con.SaveChanges();
            }
        }
    }
}
