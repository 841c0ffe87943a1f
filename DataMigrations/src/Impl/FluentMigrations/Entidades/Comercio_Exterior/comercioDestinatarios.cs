/*
 * Creates the recipient table of the foreign-trade complement when it is missing, and drops it on
 * rollback.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    /// <summary>
    /// Migration 161 creates the recipient table of the foreign-trade complement; each row belongs
    /// to one comercioExterior record through idGuidComercioExterior.
    /// </summary>
    [Migration(161)]
    public class comercioDestinatarios : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("comercioDestinatarios").Exists())
            {
                // idGuidComercioExterior references comercioExterior, which must exist before
                // version 161 runs. numeroRegIdTrib and nombre may be null.
                Create.Table("comercioDestinatarios")
                    .WithColumn("idGuidComercioDestinatario").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("numeroRegIdTrib").AsString(50).Nullable()
                    .WithColumn("nombre").AsString(300).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("idGuidComercioExterior").AsString(36).NotNullable()
                    .ForeignKey("FK_Destinatarios_idGuidComercioExterior", "comercioExterior", "idGuidComercioExterior");
            }
        }

        public override void Down()
        {
            // Rollback undoes 162 before this step, so the address table and its foreign key to
            // this table are already gone.
            Delete.Table("comercioDestinatarios");
        }
    }
}
