/*
 * Builds the view model for a list of people who are present or absent, chosen by the Type passed
 * in, together with a person-group dropdown and its wording. The constructor does all its work in
 * one database context: it picks the label text according to the installed addin, builds the group
 * options, runs the present or absent query sorted by last name, applies the employment filter
 * and, when a group id is given, narrows the result to that group.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PelriDor.Controllers;
using PelriDor.Extensions;
using System.ComponentModel.DataAnnotations;
using JalnoTro;
using MilaLio.Utils;
using MilaLio.Data;
using MilaLio.Const;
using System;
using PelriDor.Models.Attendance;

namespace PelriDor.Models.ActivityVMs
{
    public class AbsentAndPresentPeopleVM
    {
        // Typy viewModelu, které použijeme jednak pro SQL query a jednak pro určení HTML elementů pro select individuální person group
        public enum Type { Present, Absent }

        public List<personstate> People {get;private set;} 
        public bool OnlyEmployedChecked {get;private set;} 
        public List<SelectListItem> GroupSelect {get;private set;} 
        public string SelectLabel {get;private set;} 
        public string SelectTitle {get;private set;} 

        public AbsentAndPresentPeopleVM(int? userId, bool? onlyEmployed, int? groupId, Type type)
        {
            // A null onlyEmployed counts as true, both for the checkbox state and for the filter
            // below.
            OnlyEmployedChecked = onlyEmployed ?? true;

            using (CsbehereDbContext ctx = new CsbehereDbContext())
            {
                // Pokud je přítomen addin "Skola", používáme slovo "Class", jinak slovo "Group"
                if (ctx.addins.Any(a => a.name == "Skola"))
                {
                    SelectLabel = generally.Class;
                    SelectTitle = generally.SelectClass;
                }
                else
                {
                    SelectLabel = generally.Group;
                    SelectTitle = generally.SelectGroup;
                }

                // The option whose id equals groupId is preselected; with no groupId, none is.
                GroupSelect = ctx.persongroups.ToList().ConvertAll(g => {
                    return new SelectListItem()
                    {
                        Text = g.name,
                        Value = g.persongroupid.ToString(),
                        Selected = (g.persongroupid == groupId)
                    };
                });

                IQueryable<personstate> query;
                // Type.Present uses GetPresentPeople and any other value uses GetAbsentPeople;
                // userId is passed through unchanged.
                if (type == Type.Present)
                {
                    query = ctx.GetPresentPeople(userId).OrderBy(x => x.lastname).AsQueryable();
                }
                else
                {
                    query = ctx.GetAbsentPeople(userId).OrderBy(x => x.lastname).AsQueryable();
                }

                if (groupId.HasValue)
                {
                    // ToList runs the query while ctx is still open, so People is filled before
                    // the using block disposes the context.
                    People = query.FilterEmployed(onlyEmployed ?? true).Where(p => p.persongroupid == groupId).ToList();
                }
                else
                {
                    People = query.FilterEmployed(onlyEmployed ?? true).ToList();
                }
            }
        }


    }
}
