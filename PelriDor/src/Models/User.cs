/*
 * User account form model with names, ID and a password entered twice.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace PelriDor.Models
{
    public class User
    {
        [DisplayName("User name")]
        public string nick { get; set; }
        public string lastname { get; set; }
        public string firstname { get; set; }

        public int ID { get; set; }

        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// Validation fails when this differs from Password; an empty pair passes, since neither
        /// field is Required.
        /// </summary>
        [DataType(DataType.Password)]
        [DisplayName("Password confirmation")]
        [Compare("Password", ErrorMessage = "The entered passwords do not match.")]
        public string PasswordConfirmation { get; set; }
    }
}
