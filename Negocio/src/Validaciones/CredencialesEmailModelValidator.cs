/*
 * Validates credentials whose user must be a non-empty, well-formed e-mail address and whose
 * password must be non-empty.
 */
namespace Negocio.src.Validaciones
{
    using Common.src.Model.Loggin;
    using FluentValidation;
    public class CredencialesEmailModelValidator : AbstractValidator<CredencialesModel>
    {
        public CredencialesEmailModelValidator()
        {
            // EmailAddress keeps its default message. Only NotEmpty has the custom one.
            RuleFor(p => p.Usuario).NotEmpty().WithMessage(" es requerido").EmailAddress();
            RuleFor(p => p.Password).NotEmpty().WithMessage(" es requerido.");
        }
    }
}
