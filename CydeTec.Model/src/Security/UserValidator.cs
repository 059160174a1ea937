/*
 * Validates an AspNetUser by running the base model checks, then rejecting a non-empty Email that
 * fails the pattern held per validator instance.
 */
using System;
using System.Text.RegularExpressions;

namespace CydeTec.Model.Security
{
    public class UserValidator : ModelValidator<AspNetUser>
    {
        private readonly Regex _emailPattern = new Regex(@"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$");
        public override bool Validate(AspNetUser user)
        {
            base.Validate(user);
            // A null or empty Email passes. A failing one throws ArgumentException naming Email;
            // otherwise true is returned.
            if (!string.IsNullOrEmpty(user.Email) && !_emailPattern.IsMatch(user.Email))
            {
                throw new ArgumentException(string.Format("Email address is invalid: {0}", user.Email), "Email");
            }
            return true;
        }
    }
}
