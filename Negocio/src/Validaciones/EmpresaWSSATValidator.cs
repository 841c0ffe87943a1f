/*
 * Validates the company's e-signature data. The password and company RFC are required, a key path
 * is required when no PFX path is given, and the certificate RFC must match the company RFC.
 */
namespace Negocio.src.Validaciones
{
    using Common.src.Model.Certificados;
    using FluentValidation;

    public class EmpresaWSSATValidator : AbstractValidator<EmpresaFIELModel>
    {
        public EmpresaWSSATValidator()
        {
            RuleFor(p => p.Password).NotEmpty().WithMessage("El password es requerido");
            RuleFor(p => p.RFCEmpresa).NotEmpty().WithMessage("El RFC de la empresa es requerido");
            // This rule applies only when PathPxfFull is null. A supplied PFX path skips the key
            // check.
            When(x => x.PathPxfFull == null, () =>
            {
                {
                    RuleFor(p => p.PathKeyFull).NotEmpty().WithMessage("El Key es requerido");
                    RuleFor(p => p.PathKeyFull).NotEmpty().WithMessage("El Cer es requerido");
                }
            });
            RuleFor(x=> x).Custom((x, context) => {
                // Only RFCEmpresa is uppercased, so "aaa010101aaa" matches a certificate RFC of
                // "AAA010101AAA", but a lowercase certificate RFC never matches. The failure is
                // attached to Password.
                if (x.RFC != x.RFCEmpresa?.ToUpper())
                {
                    context.AddFailure("Password", "El RFC de la e.firma (FIEL) no corresponde al RFC de la empresa registrada");
                }
            });
        }
    }
}
