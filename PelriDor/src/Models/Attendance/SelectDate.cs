/*
 * Carries one chosen month, as a date, to and from a form.
 */
using MilaLio.Data;
using MilaLio.Utils;
using PelriDor.Controllers;
using PelriDor.Extensions;
using System.ComponentModel.DataAnnotations;


namespace PelriDor.Models.Attendance
{
    /// <summary>
    /// Model for month selection.
    /// </summary>
    public class SelectDate
    {
        /// <summary>
        /// Formatted as month-year, for example 03-2024.
        /// </summary>
        [DataType(DataType.Date), DisplayFormat(DataFormatString = "{0:MM-yyyy}")]
        public System.DateTime month { get; set; }
    }
}
