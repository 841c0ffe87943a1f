/*
 * Creates the ConsultasWSSAT table as schema version 72, which migrations 123, 124 and 135 later
 * alter, and drops it on rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Certificados
{
    [Migration(72)]
    public class ConsultasWSSAT : FluentMigrator.Migration
    {
        public override void Up()
        {
            // The existence check makes Up do nothing where the table already exists, so running
            // it again does not fail.
            if (!Schema.Table("ConsultasWSSAT").Exists())
            {
                // Only the identity primary key and UUID are required, and every other column is
                // nullable, so a row can be inserted with just a UUID.
                Create.Table("ConsultasWSSAT")
                   .WithColumn("IdConsultasWSSAT").AsInt32().NotNullable().Identity().PrimaryKey()
                   .WithColumn("UUID").AsString(37).NotNullable()
                   .WithColumn("RFCSolicitante").AsString(13).Nullable()
                   .WithColumn("FechaInicio").AsDateTime().Nullable()
                   .WithColumn("FechaFinal").AsDateTime().Nullable()
                   .WithColumn("TipoSolicitud").AsString(50).Nullable()
                   .WithColumn("Tipo").AsString(40).Nullable()
                   .WithColumn("RFCEmisor").AsString(13).Nullable()
                   .WithColumn("RFCReceptor").AsString(300).Nullable()
                   .WithColumn("Estatus").AsString(100).Nullable()
                   .WithColumn("Descripcion").AsString(int.MaxValue).Nullable()
                   .WithColumn("PathPfxFull").AsString(150).Nullable()
                   .WithColumn("Password").AsString(500).Nullable()
                   .WithColumn("PathZIP").AsString(150).Nullable()
                   .WithColumn("FechaProcesado").AsDateTime().Nullable()
                   .WithColumn("TotalCFDIS").AsInt32().Nullable()
                   .WithColumn("IsDescargaZIP").AsString(2).Nullable();
            }
        }

        public override void Down()
        {
            // Drops the whole table and its rows, without the existence check that Up uses.
            Delete.Table("ConsultasWSSAT");
        }
    }
}
