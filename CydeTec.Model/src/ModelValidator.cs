using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CydeTec.Core;

namespace CydeTec.Model {
    /// <summary>
    /// Provides validation logic for a model object of type <c>T</c>.
    /// </summary>
    /// <typeparam name="T">The type of model object to validate.</typeparam>
    public class ModelValidator<T> : IModelValidator<T> where T : class {
        /// <summary>
        /// Validates the given object.
        /// </summary>
        /// <returns>True if the object is considered to be valid; otherwise, throws an Argument exception with the proper message.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the given object is null.</exception>
        /// <exception cref="ArgumentException">Thrown if the given object is in an invalid state.</exception>
        public virtual bool Validate(T obj) {
            // Null is rejected before the validation context is built, because ValidationContext
            // cannot be created around a null instance.
            Guard.NotNull(() => obj, obj);

            var validationContext = new ValidationContext(obj, null, null);
            var validationResults = new List<ValidationResult>();

            // The final true asks for every validation attribute to be checked, not only Required
            // ones.
            if (Validator.TryValidateObject(obj, validationContext, validationResults, true))
                return true;

            // Only the first failure is reported; any further failures in the results list are
            // dropped.
            var validationResult = validationResults.First();
            // The first member name, if any, becomes the exception's parameter name, so callers
            // can tell which property failed.
            throw new ArgumentException(validationResult.ErrorMessage, validationResult.MemberNames.FirstOrDefault());
        }
    }
}
