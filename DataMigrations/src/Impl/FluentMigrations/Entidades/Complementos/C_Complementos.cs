/*
 * Creates the C_Complementos table as migration 81, skipping creation when a table of that name
 * already exists.
 */
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Complementos;
using FluentMigrator;

[Migration(81)]
public class C_Complementos : Migration
{
    public override void Up()
    {
        if (!Schema.Table("C_Complementos").Exists())
        {
            Create.Table("C_Complementos")
                .WithColumn("IdComplemento").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("Clave").AsString(60).NotNullable()
                .WithColumn("Descripcion").AsString(150).Nullable()
                .WithColumn("Procedencia").AsString(2).Nullable();
        }

    }

    /// <summary>
    /// Down drops the table with no existence check, so it also removes a table that existed before
    /// Up ran.
    /// </summary>
    public override void Down() => Delete.Table("C_Complementos");
}
