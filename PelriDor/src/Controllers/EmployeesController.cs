/*
 * Serves the employee pages and the partial tables behind their search boxes. SearchAll,
 * SearchPresent and SearchAbsent all render the same EmployeesTable view with different sets of
 * people. They match the search text against first name, last name and nick. OnlyEmployedCheck
 * keeps the only-employed filter in session between requests.
 */
using System.Linq;
using System.Web.Mvc;
using JalnoTro;

namespace PelriDor.Controllers
{
    using PelriDor.Extensions.CsAuthentication;
    using System.Collections.Generic;

    [CsAuthorize("Persons")]
    public class EmployeesController : Controller
    {
        // GET: Employees
        public ActionResult Employees()
        {
            // Each visit to the page turns the only-employed filter back on; OnlyEmployedCheck
            // changes it afterwards through a POST.
            Session["OnlyEmployedEmployees"] = true;
            return View();
        }


        public ActionResult SearchAll(string val)
        {
            using (var dBContext = new CsbehereDbContext())
            {
                // An empty or null search string returns every person, with no filtering.
                if (string.IsNullOrEmpty(val))
                {
                    return PartialView("EmployeesTable", dBContext.persons.ToList());
                }
                // The filter is part of the query, so the database does the matching rather than
                // the controller.
                return PartialView("EmployeesTable",
                   dBContext.persons.Where(x => x.firstname.Contains(val) || x.lastname.Contains(val) || x.nick.Contains(val)).ToList());
            }
        }

        public ActionResult SearchPresent(string val)
        {
            using (var dBContext = new CsbehereDbContext())
            {
                var personFromSession = dBContext.persons.Find(Session.UserID());
                // The present people are already loaded as a collection, so the filter below runs
                // in memory; both the search text and the name fields are lowercased so the match
                // ignores case.
                ICollection<personstate> presentPeople = dBContext.GetPresentPeople(personFromSession.personid);
                if (string.IsNullOrEmpty(val))
                {
                    return PartialView("EmployeesTable", presentPeople);
                }
                val = val.ToLower();
                return PartialView("EmployeesTable",
                   presentPeople.Where(x => x.firstname.ToLower().Contains(val) || x.lastname.ToLower().Contains(val) || x.nick.ToLower().Contains(val)));
            }
        }

        public ActionResult SearchAbsent(string val)
        {
            using (var dBContext = new CsbehereDbContext())
            {
                if (string.IsNullOrEmpty(val))
                {
                    // As with present people, the absent list is fetched first and then filtered
                    // in memory with lowercased text.
                    return PartialView("EmployeesTable", dBContext.GetAbsentPeople(Session.UserID()));
                }
                val = val.ToLower();
                return PartialView("EmployeesTable",
                   dBContext.GetAbsentPeople(Session.UserID()).Where(x => x.firstname.ToLower().Contains(val) || x.lastname.ToLower().Contains(val) || x.nick.ToLower().Contains(val)));
            }
        }

        [HttpPost]
        public void OnlyEmployedCheck(bool check)
        {
            Session["OnlyEmployedEmployees"] = check;
        }

        [HttpPost]
        public ActionResult CreatePerson()
        {
            personstate person = new personstate();
            return View();
        }
    }
}
