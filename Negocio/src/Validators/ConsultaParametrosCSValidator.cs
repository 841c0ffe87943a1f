/*
 * Validates consultation parameters: an RFC of 12 to 13 characters, a non-empty password and an
 * end date no earlier than the start date.
 */
namespace Negocio.src.Validators
{
    using FluentValidation;
    using Negocio.src.Models.Builders;

    public class ConsultaParametrosCSValidator : AbstractValidator<ConsultaParametrosCS>
    {
        public ConsultaParametrosCSValidator()
        {
            RuleFor(p => p.SATCredenciales.Usuario.RFC_)
                .NotEmpty().WithMessage("El RFC es requerido")
                .Length(12,13).WithMessage("El RFC debe tener 12 o 13 caracteres");

            RuleFor(p => p.SATCredenciales.Password)
                .NotEmpty().WithMessage("El RFC es requerido");

            // The comparison uses only the date part of FechaInicio, so a start at 10:30 and an
            // end at midnight of the same day still pass.
            RuleFor(m => m.FechaFinal).NotEmpty().WithMessage("La fecha inicial es requerida").
                GreaterThanOrEqualTo(m => m.FechaInicio.Date).
                WithMessage("La fecha inicial no puede ser mayor a la fecha final.");
        }
    }
}
