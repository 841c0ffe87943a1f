/*
 * Removes the foreign key from TimbreFiscal.IdGuidComprobante to Comprobantes as migration 152,
 * finding it by its full constraint name.
 */
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes;
using FluentMigrator;

[Migration(152)]
public class RemoveLLaveForaneaTimbreFiscal : Migration
{
    public override void Up()
    {
        // Because of this check, Up does nothing on databases where the constraint is missing or
        // has a different name.
        if (Schema.Table("TimbreFiscal").Constraint("FK_TimbreFiscal_IdGuidComprobante_Comprobantes_IdGuidComprobante").Exists())
        {
            Delete.ForeignKey("FK_TimbreFiscal_IdGuidComprobante_Comprobantes_IdGuidComprobante").OnTable("TimbreFiscal");
        }


    }

    /// <summary>
    /// Down re-adds the foreign key that Up removed.
    /// </summary>
    public override void Down()
    {
        // The existence guard lets Down run again without failing on a duplicate constraint.
        if (!Schema.Table("TimbreFiscal").Constraint("FK_TimbreFiscal_IdGuidComprobante_Comprobantes_IdGuidComprobante").Exists())
        {
            Create.ForeignKey("FK_TimbreFiscal_IdGuidComprobante_Comprobantes_IdGuidComprobante")
                .FromTable("TimbreFiscal").ForeignColumn("IdGuidComprobante")
                .ToTable("Comprobantes").PrimaryColumn("IdGuidComprobante");
        }
    }
}
