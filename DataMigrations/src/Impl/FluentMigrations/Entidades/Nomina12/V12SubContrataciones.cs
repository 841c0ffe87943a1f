/*
 * Creates V12SubContrataciones, whose rows are tied to an employee in V12Empleados through
 * IdGuidEmpleado under a named foreign key, with an Int32 identity key that the database assigns.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(27)]
    public class V12SubContrataciones : Migration
    {
        public override void Up()
        {
            if (!this.Schema.Table("V12SubContrataciones").Exists())
            {
                // PorcentajeTiempo is stored as a string of up to 10 characters rather than as a
                // number, and the table is created only when it is absent.
                this.Create
                    .Table("V12SubContrataciones")
                        .WithColumn("IdSubContratacion").AsInt32().NotNullable().Identity().PrimaryKey()
                        .WithColumn("RFCLaboral").AsString(13).NotNullable()
                        .WithColumn("PorcentajeTiempo").AsString(10).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable()
                        .WithColumn("Procedencia").AsString(2).Nullable()
                        .WithColumn("IdGuidEmpleado").AsString(37).NotNullable()
                    .ForeignKey("FK_V12SubContrataciones_IdGuidEmpleado", "V12Empleados", "IdGuidEmpleado")
                ;
            }
        }

        public override void Down()
        {
            // Dropping the table removes all of its rows.
            this.Delete.Table("V12SubContrataciones");
        }
    }
}
