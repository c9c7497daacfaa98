/*
 * View models that group person states under each activity, plus a separate list of inactive
 * person states.
 */
using System.Collections.Generic;
using System.Web;
using JalnoTro;

namespace PelriDor.Models
{
    public class PeopleCurrentActivity
    {
        public activity activity { get; set; }
        public List<personstate> personList { get; set; }
    }
    public class ActiveModel
    {
        public List<PeopleCurrentActivity> active { get; set; }
        public List<personstate> inactivePeople { get; set; }
    }
}
