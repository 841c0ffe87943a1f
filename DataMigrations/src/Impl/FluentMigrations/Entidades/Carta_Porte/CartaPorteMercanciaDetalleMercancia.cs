/*
 * Creates the weight-detail table for a goods line, whose IdGuidMercanciasMercancia foreign key
 * points at CartaPorteMercanciasMercancia, so that table has to exist first. Version 1394697517
 * places it after the pedimentos table (1394697516) and before the quantities table (1394697518)
 * when FluentMigrator runs versions in ascending order.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697517)]
    public class CartaPorteMercanciaDetalleMercancia : Migration
    {
        public override void Up()
        {//Revisa si existe la tabla de origen 
            if (!Schema.Table("CartaPorteMercanciaDetalleMercancia").Exists())
            {
                // NumPiezas is text of up to 10 characters rather than a numeric column, so piece
                // counts go in as strings and a count with more than 10 characters will not fit.
                Create.Table("CartaPorteMercanciaDetalleMercancia")
                    .WithColumn("IdGuidMercanciaDetalle").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("UnidadPesoMerc").AsString(25).Nullable()
                    .WithColumn("PesoBruto").AsDecimal(15, 6).Nullable()
                    .WithColumn("PesoNeto").AsDecimal(15, 6).Nullable()    
                    .WithColumn("PesoTara").AsDecimal(15, 6).Nullable()
                    .WithColumn("NumPiezas").AsString(10).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidMercanciasMercancia").AsString(36).NotNullable()
                    .ForeignKey("FK_Detalle_Mercancia", "CartaPorteMercanciasMercancia", "IdGuidCartaPorteMercanciasMercancia");
            }
        }
        /// <summary>
        /// On rollback FluentMigrator runs Down in descending version order, so this table is
        /// dropped after the quantities table and before the pedimentos table.
        /// </summary>
        public override void Down()
        {
            Delete.Table("CartaPorteMercanciaDetalleMercancia");
        }
    }
}
