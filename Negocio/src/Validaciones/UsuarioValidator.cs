/*
 * Validates a contract registration: RFC format, business name, contact, email, password strength
 * and confirmation, and a Mexican mobile number checked through a phone-number query.
 */
using Common.src.Model.DrariVex;
using FluentValidation;
using ValidadorNumeroTelefonico.src;
using ValidadorNumeroTelefonico.src.Impl.Contractos;

namespace Negocio.src.Validaciones
{
    public class UsuarioValidator : AbstractValidator<RegistroContratacionesModel>
    {
        public UsuarioValidator()
        {
            // The pattern reads three or four letters (A–Z, &, Ñ), a two-digit year, month 01–12,
            // day 01–31, two alphanumerics and a digit or A. It is unanchored, so a match anywhere
            // in the text is enough, e.g. ABCD850101XY1.
            RuleFor(p => p.RFC).NotEmpty().WithMessage("-El RFC es requerido").Length(12, 13).WithMessage("-El RFC debe tener mínimo 12 y máximo de 13 carácteres").Matches("[A-Z&Ñ]{3,4}[0-9]{2}(0[1-9]|1[012])(0[1-9]|[12][0-9]|3[01])[A-Z0-9]{2}[0-9A]").WithMessage("EL RFC no es valido");
            RuleFor(p => p.RAZONSOCIAL).NotEmpty().WithMessage("-La razón social es requerido.");
            RuleFor(p => p.Contacto).NotEmpty().WithMessage("-El nombre es requerido.");
            RuleFor(p => p.Email).NotEmpty().WithMessage("-El correo requerido.").EmailAddress().WithMessage("-Correo invalido.");
            // Each Matches needs only one character of its class somewhere in the password.
            RuleFor(p => p.Password).NotEmpty().WithMessage("-La contraseña es requerido.").MinimumLength(9).WithMessage("-La contraseña debe tener al menos 10 carácteres.").Matches("[A-Z]").WithMessage("-La contraseña debe tener al menos una letra en mayuscula.").Matches("[a-z]").WithMessage("-La contraseña debe tener al menos una letra en minuscula.").Matches("[0-9]").WithMessage("-La contraseña debe tener al menos un número");
            RuleFor(p => p.RepetPassword == p.Password);
            // Compares both fields on the whole object and files a mismatch under Password, so it
            // is reported with the other password errors.
            RuleFor(x => x).Custom((x, context) =>
            {
                if (x.Password != x.RepetPassword)
                {
                    context.AddFailure("Password", $"-Las contraseñas deben coincidir");
                }
            });
            RuleFor(p => p.NumeroCelular).NotEmpty().WithMessage("-El número celular es requerido.").Must(validarTelefono).WithMessage("-Número celular inválido");
        }

        /// <summary>
        /// Blank text returns false without a query. Otherwise the number is wrapped in Telefono,
        /// set to Mexican rules, passed to ConsultaTelefono, and the result's isvalido answer is
        /// returned.
        /// </summary>
        public bool validarTelefono(string telefono)
        {
            if (!string.IsNullOrWhiteSpace(telefono))
            {
                Telefono phoneNumber = new Telefono(telefono);
                Parametro parametros = new Parametro();
                parametros.tipoPais = TipoPais.MX;
                parametros.telefono = phoneNumber;
                ConsultaTelefono consultar = new ConsultaTelefono();
                IConsulta consulta = consultar.consulta(parametros);
                if (consulta.isvalido())
                {
                    return true;
                }
                return false;
            }
            else return false;
        }
    }
}
