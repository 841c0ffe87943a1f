/*
 * Validates an object against its DataAnnotations attributes and returns either the error
 * messages, one per line, or "correcta".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Common.src.Utilerias
{
    public class ValidacionUtils
    {
        public static string validar(object objectValidar)
        {
            string resultMensaje = "";
            try
            {
                ValidationContext context = new ValidationContext(objectValidar, serviceProvider: null, items: null);
                List<ValidationResult> results = new List<ValidationResult>();
                // Passing true checks every attribute, not only Required. Failures are collected
                // into results rather than thrown.
                Validator.TryValidateObject(objectValidar, context, results, true);
                if (results.Count > 0)
                {
                    var compositeResults = string.Empty;
                    foreach (var validationResult in results)
                    {
                        // Each message is followed by a newline, so a non-empty result ends with
                        // one.
                        resultMensaje += validationResult.ErrorMessage + System.Environment.NewLine;
                    }
                }
                else
                {
                    resultMensaje = "correcta";
                }
            }
            catch (Exception)
            {
                // Exceptions, such as the ArgumentNullException ValidationContext raises for a
                // null object, propagate unchanged.
                throw;
            }
            return resultMensaje;
        }
    }

}
