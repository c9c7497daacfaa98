/*
 * Password change form. The framework binds and validates the three fields, and the caller then
 * passes the validation result and the user's ID to TryChangePassword. That method checks the old
 * password against the stored person. If it matches, it stores a fresh salt and a hash that
 * StringUtils computes from the salt followed by the new password. It returns a localized message
 * for each outcome.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

using JalnoTro;
using Csbehere.commoncs;

namespace PelriDor.Models.UserVMs
{
    public class ChangePasswordVM
    {
        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "OriginalPassword", ResourceType = typeof(Resources.generally))]
        public string OriginalPassword { get; set; }

        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "NewPassword", ResourceType = typeof(Resources.generally))]
        public string NewPassword { get; set; }

        [DataType(DataType.Password)]
        [Display(Name = "NewPasswordAgain", ResourceType = typeof(Resources.generally))]
        [Compare("NewPassword", ErrorMessageResourceName = "NewPassAndConfirmPassNotMatch", ErrorMessageResourceType = typeof(Resources.Sentences))]
        public string ConfirmPassword { get; set; }



        /// <summary>
        /// Returns one of three messages: changed; invalid original password, also returned when
        /// new and confirmation differ; or invalid data when validation failed.
        /// </summary>
        public string TryChangePassword(bool isModelValid, int userID)
        {
                
            if (isModelValid)
            {
                using (CsbehereDbContext csbehereEFDB = new CsbehereDbContext())
                {
                    person pass = csbehereEFDB.persons.Find(userID);

                    // Both checks must hold before anything is written, so a wrong old password
                    // leaves the stored salt and hash untouched.
                    if (pass.PasswordValid(OriginalPassword) && NewPassword.Equals(ConfirmPassword))
                    {
                        // The salt is replaced before hashing so the saved hash and salt belong
                        // together; SaveChanges then writes both in one call.
                        pass.passwordsalt = StringUtils.GenerateSalt();
                        pass.passwordhash = StringUtils.GetSha256HashDataAsBytes(pass.passwordsalt + NewPassword);
                        csbehereEFDB.SaveChanges();
                        return Resources.Sentences.PasswordBeenChanged;
                    }
                    return Resources.Sentences.InvalidOriginalPassword;
                }
            }else
            {
                    return Resources.Sentences.InvalidDataEntered;
            }
        }
    }
}
