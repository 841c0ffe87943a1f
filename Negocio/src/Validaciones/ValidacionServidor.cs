/*
 * Requires an external server's host, port and protocol scheme, each with its own message; the
 * port passes as soon as its text contains any digit.
 */
using Common.src.Model.Configuraciones;
using FluentValidation;

namespace Negocio.src.Validaciones
{
    public class ValidacionServidor : AbstractValidator<WSExternal>
    {
        public ValidacionServidor()
        {
            RuleFor(m => m.Port).NotEmpty().WithMessage("El puerto es requerido").Matches("[0-9]").WithMessage(" debe tener numeros");
            RuleFor(m => m.Host).NotEmpty().WithMessage("El host es requerido");
            RuleFor(m => m.Schema).NotEmpty().WithMessage("El protocolo es requerido");
        }
    }
}
