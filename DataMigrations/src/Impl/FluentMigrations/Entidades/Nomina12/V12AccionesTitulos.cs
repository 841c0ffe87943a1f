/*
 * Creates the V12AccionesTitulos table as child rows of V12Percepcion, linked through
 * IdGuidPercepcion, and drops it on rollback. The runner orders migrations by the number in the
 * attribute, so the V12Percepcion table must already exist when version 20 runs, because the
 * foreign key is declared against it.
 */
#region

using FluentMigrator;
using FluentMigrator.Runner.Announcers;
using FluentMigrator.Runner.Initialization;

#endregion

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(20)]
    public class V12AccionesTitulos : Migration
    {
        public override void Up()
        {
            // Creation is skipped when the table already exists, so Up can run against a database
            // that has it without failing.
            if (!Schema.Table("V12AccionesTitulos").Exists())
            {
                Create.Table("V12AccionesTitulos")
                    .WithColumn("IdAccionesTitulos")
                    .AsInt32()
                    .NotNullable()
                    .Identity()
                    .PrimaryKey()
                    .WithColumn("ValorMercado")
                    .AsDecimal(15, 6)
                    .NotNullable()
                    .WithColumn("PrecioAlOtorgarse")
                    .AsDecimal(15, 6)
                    .NotNullable()
                    .WithColumn("UUID")
                    .AsString(36)
                    .NotNullable()
                    .WithColumn("Procedencia")
                    .AsString(2)
                    .Nullable()
                    .WithColumn("IdGuidPercepcion")
                    .AsString(37)
                    .NotNullable()
                    .ForeignKey("FK_V12AccionesTitulos_IdGuidPercepcion", "V12Percepcion", "IdGuidPercepcion");
            }
        }

        public override void Down()
        {
            Delete.Table("V12AccionesTitulos");
        }
    }
}
