/*
 * Checks that a search RFC has 12 or 13 characters, and skips the check entirely when the RFC is
 * null or empty.
 */
using FluentValidation;
using Negocio.src.Certificados.EFirma;

namespace Negocio.src.Validaciones
{
    public class ValidarRFC : AbstractValidator<ParametrosBusquedaWSSAT>
    {
        public ValidarRFC()
        {
            RuleFor(p => p.RFC).Length(12, 13).WithMessage("los RFCs deben tener entre 12 o 1a caracteres").When(s => !string.IsNullOrEmpty(s.RFC));
        }
    }
}
