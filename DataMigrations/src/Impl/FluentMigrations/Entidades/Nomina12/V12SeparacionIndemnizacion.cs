/*
 * Creates V12SeparacionIndemnizacion as a second child of V12Percepciones, alongside
 * V12Percepcion, linked by IdGuidPercepciones under an explicitly named foreign key. Its version,
 * 26, places it after the parent's version 13 on upgrade and before it on rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(26)]
    public class V12SeparacionIndemnizacion : Migration
    {
        public override void Up()
        {
            if (!this.Schema.Table("V12SeparacionIndemnizacion").Exists())
            {
                // Unlike the Guid-string keys of the other tables, IdSeparacionIndemizacion is an
                // Int32 identity, so the database, not the caller, assigns its value on each
                // insert.
                this.Create
                    .Table("V12SeparacionIndemnizacion")
                    .WithColumn("IdSeparacionIndemizacion").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("TotalPagado").AsDecimal(15, 6).NotNullable()
                    .WithColumn("NumeroAnoServicio").AsString(100).NotNullable()
                    .WithColumn("UltimoSueldoMensualOrdinario").AsDecimal(15, 6).NotNullable()
                    .WithColumn("IngresoAcomulable").AsDecimal(15, 6).NotNullable()
                    .WithColumn("IngresoNoAcoumulable").AsDecimal(15, 6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidPercepciones").AsString(37).NotNullable()
                    .ForeignKey("FK_V12SeparacionIndemnizacion_IdGuidPercepciones", "V12Percepciones", "IdGuidPercepciones");
            }
        }

        public override void Down()
        {
            this.Delete.Table("V12SeparacionIndemnizacion");
        }
    }

}
