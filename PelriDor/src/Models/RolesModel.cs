/*
 * Holds roles for a view together with untyped access and membership rows kept as plain objects.
 */
using System.Collections.Generic;
using JalnoTro;
using System.ComponentModel.DataAnnotations;

namespace PelriDor.Models
{
    public class RolesModel
    {
        public List<role> roles { get; set; }
        public List<object> AccessInfo { get; set; }
        public List<object> MemberShipInfo { get; set; }
    }
}
