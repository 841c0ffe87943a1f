/*
 * Adds five nullable string columns to ConsultasWSSAT as schema version 123, which runs after
 * migration 72 creates that table; Down removes them again.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Certificados
{
    [Migration(123)]
    public class AddColumnasToConsultasWSSAT : FluentMigrator.Migration
    {
        public override void Up()
        {
            // All five columns must be absent: if even one already exists, none is added, so a
            // partly altered table is left as it is.
            if (!Schema.Table("ConsultasWSSAT").Column("EstadoComprobante").Exists()
                && !Schema.Table("ConsultasWSSAT").Column("UUIDBusqueda").Exists()
                && !Schema.Table("ConsultasWSSAT").Column("Complemento").Exists()
                && !Schema.Table("ConsultasWSSAT").Column("RfcACuentaTerceros").Exists()
                && !Schema.Table("ConsultasWSSAT").Column("TipoComprobante").Exists())
            {
                // Nullable lets existing rows stay valid with no default, and lengths run from 15
                // characters up to 150 for Complemento.
                Alter.Table("ConsultasWSSAT")
                  .AddColumn("EstadoComprobante").AsString(15).Nullable()
                  .AddColumn("UUIDBusqueda").AsString(40).Nullable()
                  .AddColumn("Complemento").AsString(150).Nullable()
                  .AddColumn("RfcACuentaTerceros").AsString(15).Nullable()
                  .AddColumn("TipoComprobante").AsString(15).Nullable();
            }
        }

        /// <summary>
        /// Rolling back this version drops only the five added columns, not the table.
        /// </summary>
        public override void Down()
        {
            // Drops the columns without the existence check that Up makes.
            Delete.Column("EstadoComprobante")
                .Column("UUIDBusqueda")
                .Column("Complemento")
                .Column("RfcACuentaTerceros")
                .Column("TipoComprobante")
                .FromTable("ConsultasWSSAT");
        }

    }
}
