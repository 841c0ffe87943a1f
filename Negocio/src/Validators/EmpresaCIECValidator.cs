/*
 * Validates company login data: a 12- or 13-character RFC, a non-empty password and a repeated
 * password that matches it.
 */
namespace Negocio.src.Validators
{
    using Common.src.Model;
    using FluentValidation;

    public class EmpresaCIECValidator : AbstractValidator<EmpresaDALROZOModel>
    {
        public EmpresaCIECValidator()
        {
            RuleFor(p => p.RFC)
                .NotEmpty().WithMessage("El RFC es requerido")
                .Length(12,13).WithMessage("El RFC debe contener 12 o 13 caracteres");
            RuleFor(p => p.Password)
                .NotEmpty().WithMessage("La contraseña es requerida");
            RuleFor(x=> x).Custom((x, context) => {
                // The comparison is exact and case-sensitive, so "Abc" against "abc" fails. The
                // failure is reported under Password.
                if (x.Password != x.RepetirPassword)
                {
                    context.AddFailure("Password", "Las contraseñas deben coincidir");
                }
            });
        }
    }
}
