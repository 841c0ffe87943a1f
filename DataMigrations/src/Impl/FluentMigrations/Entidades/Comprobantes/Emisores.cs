/*
 * Migration 2 creates the Emisores table, which references Comprobantes through IdGuidComprobante.
 * It then adds an index on UUID and Procedencia with raw SQL for SQL Server, MySQL or SQLite,
 * whichever is the target. Each step checks first for its table or index, so running Up again adds
 * nothing already there.
 */
using System;
using FluentMigrator;
using FluentMigrator.Runner;
using System.Linq;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes
{

    [Migration(2)]
    public class Emisores : Migration
    {
        public override void Up()
        {

            if (!Schema.Table("Emisores").Exists())
            {
                // The foreign key takes the runner's default constraint name, which is the name
                // migration 149 looks for when it drops this key.
                Create.Table("Emisores")
                    .WithColumn("IdEmisor").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("RFC").AsString(13).NotNullable()
                    .WithColumn("Nombre").AsString(5000).NotNullable()
                    .WithColumn("RegimenFiscal").AsString(5000).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                    .ForeignKey("Comprobantes", "IdGuidComprobante"); ;
            }

            //Para mejorar el LIKE dentro del Where
            if (!Schema.Table("Emisores").Index("index_emisor").Exists())
            {
                IfDatabase("SqlServer").Execute.Sql("CREATE INDEX index_emisor ON Emisores(UUID,Procedencia)");
            }

            // Each engine's index has its own name, so each check looks for the name its statement
            // creates. On the other engines the check still passes, but IfDatabase skips the
            // statement.
            if (!Schema.Table("Emisores").Index("index_emisores").Exists())
            {
                IfDatabase("Mysql").Execute.Sql("ALTER TABLE `Emisores` ADD INDEX `index_emisores`(UUID,Procedencia)");

            }

            if (!Schema.Table("Emisores").Index("idx_emisor").Exists())
            {
                IfDatabase("Sqlite").Execute.Sql("CREATE INDEX idx_emisor ON 'Emisores' ('UUID','Procedencia')");

            }


        }

        public override void Down()
        {
            Delete.Table("Emisores");
        }
    }
}
