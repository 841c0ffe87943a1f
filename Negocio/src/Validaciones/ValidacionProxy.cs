/*
 * Requires a proxy host and port; the unanchored [0-9] pattern passes any port text that holds at
 * least one digit, such as 8080.
 */
using Common.src.Model.Configuraciones;
using FluentValidation;

namespace Negocio.src.Validaciones
{
    public class ValidacionProxy : AbstractValidator<Proxy>
    {
        public ValidacionProxy()
        {
            RuleFor(m => m.Port).NotEmpty().WithMessage("El puerto es requerido").Matches("[0-9]").WithMessage(" debe tener numeros");
            RuleFor(m => m.Host).NotEmpty().WithMessage("El host es requerido");
        }
    }
}
