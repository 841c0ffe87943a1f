/*
 * Checks that SQL connection parameters name a password, user, database and server, and gives a
 * Spanish message for each one that is missing.
 */
using Common.DataBases;
using FluentValidation;

namespace Negocio.src.Validaciones
{
    public class GestorBaseDeDatosValidaciones : AbstractValidator<ParametrosSqlConnection>
    {
        public GestorBaseDeDatosValidaciones()
        {
            // NotEmpty fails on null, empty or whitespace-only text.
            RuleFor(m => m.Password).NotEmpty().WithMessage("El password es requerido");
            RuleFor(m => m.UserID).NotEmpty().WithMessage("El usuario es requerido");
            RuleFor(m => m.Database).NotEmpty().WithMessage("La base de datos es requerido");
            RuleFor(m => m.DataSource).NotEmpty().WithMessage("El servidor es requerido");
        }
    }
}
