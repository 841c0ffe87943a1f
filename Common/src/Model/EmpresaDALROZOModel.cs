/*
 * Holds a company's RFC, business name, a password and a repeated password field.
 */
namespace Common.src.Model
{
    public class EmpresaDALROZOModel
    {
        public string RFC { get; set; }

        public string Password { get; set; }

        public string RepetirPassword { get; set; }

        public string RazonSocial { get; set; }
    }
}
