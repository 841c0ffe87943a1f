/*
 * Removes the foreign key that links Receptores.IdGuidComprobante to Comprobantes as migration
 * 151, only when the constraint with that exact name exists.
 */
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes;
using FluentMigrator;

[Migration(151)]
public class RemoveLLaveForaneaReceptor : Migration
{
    public override void Up()
    {
        if (Schema.Table("Receptores").Constraint("FK_Receptores_IdGuidComprobante_Comprobantes_IdGuidComprobante").Exists())
        {
            Delete.ForeignKey("FK_Receptores_IdGuidComprobante_Comprobantes_IdGuidComprobante").OnTable("Receptores");
        }


    }

    /// <summary>
    /// Down recreates the constraint under the same name without checking whether it already
    /// exists.
    /// </summary>
    public override void Down() => Create.ForeignKey("FK_Receptores_IdGuidComprobante_Comprobantes_IdGuidComprobante").FromTable("Receptores").ForeignColumn("IdGuidComprobante").ToTable("Comprobantes").PrimaryColumn("IdGuidComprobante");
}
