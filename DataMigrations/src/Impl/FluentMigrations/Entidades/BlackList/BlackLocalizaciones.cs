/*
 * Adds a table of localization entries, each linked by a foreign key to a BlackContribuyentes row.
 * As version 66 it runs after both 64 and 65, and on rollback its Down runs before theirs.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.BlackList
{
    [Migration(66, TransactionBehavior.Default, null)]
    public class BlackLocalizaciones : Migration
    {
        public override void Up()
        {
            // The existence check turns Up into a no-op when the table is already present, while
            // Down drops it unconditionally.
            if(!Schema.Table("BlackLocalizaciones").Exists()) 
            {
                Create.Table("BlackLocalizaciones")
                .WithColumn("IdLocalizacion").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("Supuesto").AsString(150).Nullable()
                .WithColumn("FechaNoLocalizacion").AsDateTime().Nullable()
                .WithColumn("FechaEliminadooNoLocalizacion").AsDateTime().Nullable()
                .WithColumn("Motivo").AsString(500).Nullable()
                .WithColumn("FechaActualizacion").AsDateTime().Nullable()
                .WithColumn("IdGuidContribuyente").AsString(40).NotNullable()
                .ForeignKey("FK_BlackLocalizaciones_IdGuidContribuyente", "BlackContribuyentes", "IdGuidContribuyente");
                
            }
        }

        public override void Down() =>                 
                Delete.Table("BlackLocalizaciones");        
    } 
}
