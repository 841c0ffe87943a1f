/*
 * Creates the V12EntidadSNCF table as migration 23, with a database-generated integer key and a
 * required link to V12Patron through IdGuidPatron; Up does nothing if the table exists and Down
 * drops it.
 */
using FluentMigrator;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12;

[Migration(23)]
public class V12EntidadSNCF : Migration
{

    public override void Up()
    {
        if (!Schema.Table("V12EntidadSNCF").Exists())
        {
            Create.Table("V12EntidadSNCF")
                .WithColumn("IdEntidadSNCF").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("OrigenRecurso").AsString(10).NotNullable()
                .WithColumn("MontoRecursoPropio").AsDecimal(15, 6).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidPatron").AsString(37).NotNullable()
                .ForeignKey("V12Patron", "IdGuidPatron");
        }
    }

    public override void Down()
    {
        Delete.Table("V12EntidadSNCF");
    }
}
