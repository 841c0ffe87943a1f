/*
 * Creates the informacionaduanera table as migration 11. Each row links through IdGuidConcepto to
 * one Conceptos row, and Down drops the table again.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    [Migration(11)]
    public class InformacionAduanera : Migration
    {
        public override void Up()
        {

            // Checking for the table first lets Up run on a database that already has it without
            // failing.
            if (!Schema.Table("informacionaduanera").Exists())
            {
                // Conceptos is created by migration 5, which runs first in ascending version
                // order, so the foreign key has a target.
                Create.Table("informacionaduanera")
                    .WithColumn("IdInformacionAduanera").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("Numero").AsString(21).NotNullable()
                    .WithColumn("Fecha").AsDateTime().NotNullable()
                    .WithColumn("Aduana").AsString(30).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidConcepto").AsString(37).NotNullable()
                    .ForeignKey("Conceptos", "IdGuidConcepto");
            }
        }

        public override void Down()
        {
            Delete.Table("InformacionAduanera");
        }
    }
}
