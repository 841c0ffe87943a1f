/*
 * Creates the identification-guide table for a goods line, each row holding a guide number, a
 * description of up to 1500 characters and a weight, and pointing by foreign key to
 * CartaPorteMercanciasMercancia. Version 1394697519 makes it run after 1394697518 on the way up.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697519)]
    public class CartaPorteMercanciaGuiasIdentificacion : Migration
    {
        public override void Up()
        {//Revisa si existe la tabla de origen 
            if (!Schema.Table("CartaPorteMercanciaGuiasIdentificacion").Exists())
            {
                Create.Table("CartaPorteMercanciaGuiasIdentificacion")
                    .WithColumn("IdGuidMercanciaGuiasIdentificacion").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("NumeroGuiaIdentificacion").AsString(50).Nullable()
                    .WithColumn("DescripGuiaIdentificacion").AsString(1500).Nullable()
                    .WithColumn("PesoGuiaIdentificacion").AsDecimal(15, 6).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidMercanciasMercancia").AsString(36).NotNullable()
                    .ForeignKey("FK_GuiasIdentificacion_Mercancia", "CartaPorteMercanciasMercancia", "IdGuidCartaPorteMercanciasMercancia");
            }
        }
        /// <summary>
        /// Down drops the table whether or not this migration's Up created it, because Up skips
        /// creation when the table already exists.
        /// </summary>
        public override void Down()
        {
            Delete.Table("CartaPorteMercanciaGuiasIdentificacion");
        }
    }
}
