/*
 * Adds a nullable five-character Exportacion column to Comprobantes as migration 109, and drops it
 * again on rollback.
 */
#region Usings

using System;


using FluentMigrator;

#endregion
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes
{
    [Migration(109)]
    public class AddColumnaExportacion : Migration
    {
        public override void Up()
        {
            // The existence check lets Up succeed when the column is already there.
            if (!Schema.Table("Comprobantes").Column("Exportacion").Exists())
            {
                Alter.Table("Comprobantes")
                    .AddColumn("Exportacion").AsString(5).Nullable();
            }
        }
        public override void Down()
        {
            Delete.Column("Exportacion").FromTable("Comprobantes"); 
        }
    }
}
