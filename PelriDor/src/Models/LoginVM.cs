/*
 * Login form model: the user name and the password are both required, and the password is marked
 * as password data.
 */
using System.ComponentModel;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace PelriDor.Models
{
    public class LoginVM
    {

        [DisplayName("User name")]
        [Required(ErrorMessage = "This field is required.")]
        public string nick { get; set; }

        [DataType(DataType.Password)]
        [Required(ErrorMessage = "This field is required.")]
        public string  Password { get; set; }
    }
}
