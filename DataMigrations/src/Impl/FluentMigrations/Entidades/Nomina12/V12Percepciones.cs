/*
 * Creates V12Percepciones, the parent table that V12Percepcion and V12SeparacionIndemnizacion
 * reference through IdGuidPercepciones, and links it to V12Nominas by IdGuidNomina. At version 13
 * it runs before both children, versions 15 and 26.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(13)]
    public class V12Percepciones : Migration
    {
        public override void Up()
        {
            if (!this.Schema.Table("V12Percepciones").Exists())
            {
                // TotalGravado and TotalExento are required, while the three category totals may
                // be null. The two-argument ForeignKey lets FluentMigrator generate the constraint
                // name.
                this.Create
                    .Table("V12Percepciones")
                    .WithColumn("IdGuidPercepciones").AsString(37).PrimaryKey().NotNullable()
                    .WithColumn("TotalSueldos").AsDecimal(15, 6).Nullable()
                    .WithColumn("TotalSeparacionIndemizacion").AsDecimal(15, 6).Nullable()
                    .WithColumn("TotalJubilacionPensionRetiro").AsDecimal(15, 6).Nullable()
                    .WithColumn("TotalGravado").AsDecimal(15, 6).NotNullable()
                    .WithColumn("TotalExento").AsDecimal(15, 6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidNomina").AsString(37).NotNullable()
                    .ForeignKey("V12Nominas", "IdGuidNomina");
            }
        }

        public override void Down()
        {
            this.Delete.Table("V12Percepciones");
        }
    }
}
