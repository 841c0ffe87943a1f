/*
 * Creates the leyenda table, with each row tied through a required foreign key to a
 * leyendasFiscales row; Down drops the table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Leyendas_Fiscales
{
    /// <summary>
    /// Version 61 runs after version 60, which creates leyendasFiscales, so the foreign key target
    /// exists when this table is built.
    /// </summary>
    [Migration(61, TransactionBehavior.Default)]
    public class leyenda : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Up is skipped when the table already exists, so running it on such a database
            // changes nothing.
            if (!Schema.Table("leyenda").Exists())
            {
                Create.Table("leyenda")
                   .WithColumn("idGuidLeyenda").AsString(37).NotNullable().PrimaryKey()
                   .WithColumn("disposicionFiscal").AsString(200).Nullable()
                   .WithColumn("norma").AsString(500).Nullable()
                   .WithColumn("textoLeyenda").AsString(800).Nullable()
                   .WithColumn("UUID").AsString(36).NotNullable()
                   .WithColumn("procedencia").AsString(2).Nullable()
                   .WithColumn("idGuidLeyendasFiscales").AsString(37).NotNullable().ForeignKey("FK_leyenda_idGuidLeyendasFiscales", "leyendasFiscales", "idGuidLeyendasFiscales")
                   ;
            }
        }

        public override void Down()
        {
            Delete.Table("leyenda");
        }
    }
}
