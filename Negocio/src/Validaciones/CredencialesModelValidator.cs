/*
 * Validates credentials whose user must be 12 to 13 characters long and whose password must be
 * non-empty.
 */
namespace Negocio.src.Validaciones
{
    using Common.src.Model.Loggin;
    using FluentValidation;

    public class CredencialesModelValidator : AbstractValidator<CredencialesModel>
    {
        public CredencialesModelValidator()
        {
            string patron = "\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*";
            // The bounds are inclusive: 12 or 13 characters pass, while 11 or 14 fail with the
            // length message.
            RuleFor(p => p.Usuario).NotEmpty().WithMessage(" es requerido").Length(12, 13).WithMessage(" debe tener mínimo de 12 máximo de 13 caracteres");
            RuleFor(p => p.Password).NotEmpty().WithMessage(" es requerido.");
        }
    }
}
