/*
 * Creates V12HorasExtra as migration 24, with rows tied to V12Percepcion by IdGuidPercepcion;
 * migration 136 later adds the nullable HoraExtra column, and Down drops the whole table including
 * it.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12;

[Migration(24)]
public class V12HorasExtra : Migration
{
    public override void Up()
    {
        if (!Schema.Table("V12HorasExtra").Exists())
        {
            Create.Table("V12HorasExtra")
                .WithColumn("IdHoraExtra").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("Dia").AsString(10).NotNullable()
                .WithColumn("TipoHora").AsString(10).NotNullable()
                .WithColumn("ImportePagado").AsDecimal(15, 6).NotNullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidPercepcion").AsString(37).NotNullable()
                .ForeignKey("FK_V12HorasExtra_IdGuidPercepcion", "V12Percepcion", "IdGuidPercepcion");

        }
    }

    public override void Down()
    {
        Delete.Table("V12HorasExtra");
    }
}
