/*
 * Adds the nullable NacionalidadR and CurpR columns, each up to 50 characters, to the Receptores
 * table as migration 144.
 */
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes;
using FluentMigrator;


[Migration(144)]
public class AddColumnaNacionalidadCurp : Migration
{
    public override void Up()
    {
        // The add runs only when neither column exists, so if just one is present, Up leaves the
        // table unchanged.
        if (!Schema.Table("Receptores").Column("NacionalidadR").Exists()
            && !Schema.Table("Receptores").Column("CurpR").Exists())
        {

            Alter.Table("Receptores")
                .AddColumn("NacionalidadR").AsString(50).Nullable()
                .AddColumn("CurpR").AsString(50).Nullable();
        }

    }

    /// <summary>
    /// Rolling back drops only the NacionalidadR and CurpR columns from Receptores.
    /// </summary>
    public override void Down() => Delete.Column("NacionalidadR").Column("CurpR").FromTable("Receptores");

}
