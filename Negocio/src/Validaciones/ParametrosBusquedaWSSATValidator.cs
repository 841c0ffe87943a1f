/*
 * Validates SAT search parameters: the RFC is required at 12–13 characters, the third-party RFC
 * and UUID are checked only when present, and the dates must be in order.
 */
using FluentValidation;
using Negocio.src.Certificados.EFirma;

namespace Negocio.src.Validaciones
{
    public class ParametrosBusquedaWSSATValidator : AbstractValidator<ParametrosBusquedaWSSAT>
    {
        public ParametrosBusquedaWSSATValidator()
        {
            RuleFor(p => p.RFC).NotEmpty().WithMessage("El RFC es requerido").Length(12,13);
            RuleFor(p => p.RfcACuentaTerceros).Length(12, 13).WithMessage("El RFC ACuentaTerceros debe tener entre 12 o 13 caracteres").When(s => !string.IsNullOrEmpty(s.RfcACuentaTerceros));
            RuleFor(p => p.UUID).Length(36, 40).WithMessage("El UUID debe tener al menos 36 caracteres").When(s => !string.IsNullOrEmpty(s.UUID));
            // Must(c => false) always fails, so the When test decides the outcome: an initial date
            // later than the final date gives the error, and equal dates pass.
            RuleFor(c => c.fechaFinalTime).Must( c => false ).WithMessage("La fecha inicial no puede ser mayor a la fecha final.").When( x => System.DateTime.Compare(x.fechaInicialTime, x.fechaFinalTime) > 0);
        }
    }
}
