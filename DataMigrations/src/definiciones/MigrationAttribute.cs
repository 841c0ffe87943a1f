using DataMigrations.src.definiciones;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    /// <summary>
    /// FluentMigrator's migration attribute with the dated form used by the waybill migrations:
    /// fecha_hora is the version, seccion and detalle say what the migration changes and notas
    /// is its description. Declared in the namespace of its callers so that it is the one their
    /// [Migration(...)] binds to; the plain version forms pass straight through.
    /// </summary>
    public class MigrationAttribute : FluentMigrator.MigrationAttribute
    {
        public MigracionSchema Seccion { get; }

        public MigracionSchema Detalle { get; }

        public MigrationAttribute(long version, string description = null)
            : base(version, description)
        {
        }

        public MigrationAttribute(long fecha_hora, MigracionSchema seccion, MigracionSchema detalle, string notas = null)
            : base(fecha_hora, notas)
        {
            Seccion = seccion;
            Detalle = detalle;
        }
    }
}
