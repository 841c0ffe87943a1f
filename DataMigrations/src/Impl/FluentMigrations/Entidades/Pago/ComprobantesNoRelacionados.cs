/*
 * FluentMigrator migration version 46 creates the ComprobantesNoRelacionados table, with an
 * identity integer primary key, required UUID and RFCEmpresa strings and an optional one-character
 * TipoDocumento, and drops it on rollback.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    [Migration(46)]
    public class ComprobantesNoRelacionados : Migration
    {
        public override void Up()
        {
            // The existence check lets Up pass over a database that already has this table instead
            // of failing on the create.
            if (!Schema.Table("ComprobantesNoRelacionados").Exists())
            {
                Create.Table("ComprobantesNoRelacionados")
                .WithColumn("IdComprobanteNoRelacionado").AsInt32().NotNullable().Identity().PrimaryKey() 
                .WithColumn("UUID").AsString(37).NotNullable()
                .WithColumn("RFCEmpresa").AsString(13).NotNullable()
                .WithColumn("TipoDocumento").AsString(1).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Table("ComprobantesNoRelacionados");
        }
    }
}
