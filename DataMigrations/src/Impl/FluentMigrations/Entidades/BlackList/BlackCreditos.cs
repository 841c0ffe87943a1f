/*
 * Adds a table of credit entries, each tied by a foreign key to one BlackContribuyentes row. That
 * table comes from version 64, which runs before this version 65.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.BlackList
{
    [Migration(65, TransactionBehavior.Default, null)]
    public class BlackCreditos : Migration
    {
        public override void Up()
        {
            if(!Schema.Table("BlackCreditos").Exists()) 
            {
                Create.Table("BlackCreditos")
                .WithColumn("IdCredito").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("Supuesto").AsString(150).Nullable()
                .WithColumn("FechaPrimeraPublicacion").AsDateTime().Nullable()
                .WithColumn("Monto").AsDecimal(15,6).Nullable()
                .WithColumn("FechaRegistroMonto").AsDateTime().Nullable()
                .WithColumn("FechaActualizacion").AsDateTime().Nullable()
                .WithColumn("IdGuidContribuyente").AsString(40).NotNullable()
                .ForeignKey("FK_BlackCreditos_IdGuidContribuyente", "BlackContribuyentes", "IdGuidContribuyente");
                
            }
        }

        public override void Down() =>                 
                Delete.Table("BlackCreditos");        
    } 
}
