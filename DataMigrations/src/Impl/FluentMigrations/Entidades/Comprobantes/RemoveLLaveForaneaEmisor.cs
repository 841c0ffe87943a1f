/*
 * Migration 149 removes the foreign key from Emisores.IdGuidComprobante to Comprobantes, and Down
 * restores it under the same name.
 */
using FluentMigrator;
using FluentMigrator.Runner;


namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes
{
    [Migration(149)]
    public class RemoveLLaveForaneaEmisor : Migration
    {
        public override void Up()
        {
            // This name is the one the runner generated for the key created by migration 2. The
            // check lets Up succeed when the key is already gone.
            if(Schema.Table("Emisores").Constraint("FK_Emisores_IdGuidComprobante_Comprobantes_IdGuidComprobante").Exists())
            {
                Delete.ForeignKey("FK_Emisores_IdGuidComprobante_Comprobantes_IdGuidComprobante").OnTable("Emisores");

            }


        }

        public override void Down()
        {
            Create.ForeignKey("FK_Emisores_IdGuidComprobante_Comprobantes_IdGuidComprobante")
                .FromTable("Emisores").ForeignColumn("IdGuidComprobante")
                .ToTable("Comprobantes").PrimaryColumn("IdGuidComprobante");
        }

    }
}
