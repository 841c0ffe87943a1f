/*
 * Creates V12Percepcion, whose rows point through IdGuidPercepciones to a row of V12Percepciones.
 * Version 15 runs after version 13, which creates that parent table, and rolling back in
 * descending order drops this child before its parent.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(15)]
    public class V12Percepcion : Migration
    {
        public override void Up()
        {
            // An existing table is left as it is.
            if (!this.Schema.Table("V12Percepcion").Exists())
            {
                // AsDecimal(15, 6) allows 15 digits with 6 after the point, so each amount tops
                // out at 999999999.999999.
                this.Create
                    .Table("V12Percepcion")
                    .WithColumn("IdGuidPercepcion").AsString(37).PrimaryKey().NotNullable()
                    .WithColumn("TipoPercepcion").AsString(10).NotNullable()
                    .WithColumn("Clave").AsString(10).NotNullable()
                    .WithColumn("Concepto").AsString(100).NotNullable()
                    .WithColumn("ImporteGravado").AsDecimal(15, 6).NotNullable()
                    .WithColumn("ImporteExento").AsDecimal(15, 6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidPercepciones").AsString(37).NotNullable()
                    .ForeignKey("FK_V12Percepcion_IdGuidPercepciones", "V12Percepciones", "IdGuidPercepciones");
            }
        }

        public override void Down()
        {
            this.Delete.Table("V12Percepcion");
        }
    }

}
