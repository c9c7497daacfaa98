using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Lantavex.Entity
{
    /// <summary>
    /// Thrown by a context's SaveChanges when entities fail validation; holds every failure by entity.
    /// </summary>
    public class ContextValidationException : Exception
    {
        public Dictionary<object, ValidationException> Errors { get; private set; }

        public ContextValidationException(Dictionary<object, ValidationException> errors)
            : base(string.Join(Environment.NewLine, errors.Values.Select(e => e.Message)))
        {
            Errors = errors;
        }
    }
}
