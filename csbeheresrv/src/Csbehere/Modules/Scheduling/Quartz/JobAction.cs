/*
 * Plain data holder that ties a display name to a job type and a view type, the view-model base
 * handling change notification.
 */
using System;
using Lantavex.Base;

namespace Csbehere.Modules.Scheduling.Quartz
{
    public class JobAction : VMBase
    {
        private string _name;
        public string Name { get { return _name; } set { SetProperty(ref _name, value); } }

        private Type _jobType;
        /// <summary>
        /// Unlike the other two properties, this setter assigns the field directly and does not go
        /// through SetProperty.
        /// </summary>
        public Type JobType { get { return _jobType; } set { _jobType = value; } }
        private Type _viewType;
        public Type ViewType { get { return _viewType; } set { SetProperty(ref _viewType,value); } }
    }
}
