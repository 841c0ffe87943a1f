/*
 * Creates the CartaPorte table, keyed by a 37-character string id and linked to Comprobantes
 * through IdGuidComprobante. Each database provider gets its own definition. Up runs only when the
 * table is absent, and inside that guard IfDatabase applies the Sqlite, SqlServer or Mysql
 * definition that matches the running processor. Down drops the table. Comprobantes must already
 * exist, since every branch declares a foreign key to it.
 */
using DataMigrations.src.definiciones;
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [Migration(fecha_hora: 1394697509, seccion: MigracionSchema.Conceptos, detalle: MigracionSchema.Insert,
        notas: @"Se crea la tabla para manejar la carta porte.")]
    public class CartaPorte : Migration
    {
        public override void Up()
        {
            // The existence check makes Up do nothing on a database that already has CartaPorte,
            // so none of the three provider branches runs there. It checks only the table name,
            // not its columns, so an existing table keeps whatever shape it has.
            if(!Schema.Table("CartaPorte").Exists())
            {
            // Only the Sqlite processor acts on this expression. Column widths differ between
            // branches: TranspInternac, for example, is 5 characters here, 50 in Mysql, and 5 or
            // 10 in SqlServer depending on the branch taken.
            IfDatabase("Sqlite").Create.Table("CartaPorte")
                .WithColumn("IdGuidCartaPorte").AsString(37).NotNullable().PrimaryKey()
                .WithColumn("Version").AsString(5).NotNullable()
                .WithColumn("TranspInternac").AsString(5).NotNullable()
                .WithColumn("EntradaSalidaMerc").AsString(5).Nullable()
                .WithColumn("PaisOrigenDestino").AsString(20).Nullable()
                .WithColumn("ViaEntradaSalida").AsString(10).Nullable()
                .WithColumn("TotalDistRec").AsDecimal(15, 6).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable().NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidComprobante").AsString(36).NotNullable().ForeignKey("FK_CartaPorte_IdGuidComprobante", "Comprobantes", "IdGuidComprobante")
;

            // SQL Server requires a foreign key column to have the same type as the column it
            // references. Raw SQL is used here so that type can follow
            // Comprobantes.IdGuidComprobante, read from INFORMATION_SCHEMA.COLUMNS at run time. If
            // that column is nvarchar, IdGuidComprobante is created as nvarchar(36). For any other
            // type, or when no row is found (@result is NULL, so the IF is false), it becomes
            // varchar(36).
            IfDatabase("SqlServer").Execute.Sql(@" DECLARE @result VARCHAR(10)
                            SET @result = (SELECT  data_type FROM INFORMATION_SCHEMA.COLUMNS  where table_name = 'Comprobantes'
                            and COLUMN_NAME='IdGuidComprobante')

                                                  IF @result ='nvarchar'
                                                    BEGIN
                                                    CREATE TABLE [dbo].[cartaPorte](
	                                                [IdGuidCartaPorte] [nvarchar](37) NOT NULL,
	                                                [Version] [nvarchar](5) NOT NULL,
	                                                [TranspInternac] [nvarchar](5) NOT NULL,
	                                                [EntradaSalidaMerc] [nvarchar](10) NULL,
	                                                [PaisOrigenDestino] [nvarchar](10) NULL,
	                                                [ViaEntradaSalida] [nvarchar](10)  NULL,
	                                                [TotalDistRec] [decimal](15, 6) NULL,
	                                                [IdGuidComprobante] [nvarchar](36) NOT NULL,
	                                                [UUID] [nvarchar](36) NOT NULL,
	                                                [Procedencia] [nvarchar](2) NULL,
                                                PRIMARY KEY CLUSTERED 
                                                (
	                                                [IdGuidCartaPorte] ASC
                                                ) ON [PRIMARY],

                                                  FOREIGN KEY (IdGuidComprobante) REFERENCES comprobantes(IdGuidComprobante))


                                                    END
                                                    ELSE
                                                    BEGIN
                                                   CREATE TABLE [dbo].[CartaPorte](
	                                                [IdGuidCartaPorte] [nvarchar](37) NOT NULL,
	                                                [Version] [nvarchar](5) NOT NULL,
	                                                [TranspInternac] [nvarchar](10) NOT NULL,
	                                                [EntradaSalidaMerc] [nvarchar](10) NULL,
	                                                [PaisOrigenDestino] [nvarchar](10) NULL,
	                                                [ViaEntradaSalida] [nvarchar](10) NULL,
	                                                [TotalDistRec] [decimal](15, 6) NULL,
	                                                [IdGuidComprobante] [varchar](36) NOT NULL,
	                                                [UUID] [nvarchar](36) NOT NULL,
	                                                [Procedencia] [nvarchar](2) NULL,
                                                PRIMARY KEY CLUSTERED 
                                                (
	                                                [IdGuidCartaPorte] ASC
                                                ) ON [PRIMARY],

                                                  FOREIGN KEY (IdGuidComprobante) REFERENCES comprobantes(IdGuidComprobante))
                                                    END;
                                          ");

            // The Mysql branch uses the same fluent shape as Sqlite but with a 50-character
            // TranspInternac and 10-character EntradaSalidaMerc and PaisOrigenDestino.
            IfDatabase("Mysql").Create.Table("CartaPorte")
                .WithColumn("IdGuidCartaPorte").AsString(37).NotNullable().PrimaryKey()
                .WithColumn("version").AsString(5).NotNullable()
                .WithColumn("TranspInternac").AsString(50).NotNullable()
                .WithColumn("EntradaSalidaMerc").AsString(10).Nullable()
                .WithColumn("PaisOrigenDestino").AsString(10).Nullable()
                .WithColumn("ViaEntradaSalida").AsString(10).Nullable()
                .WithColumn("TotalDistRec").AsDecimal(15, 6).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable().NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidComprobante").AsString(36).NotNullable().ForeignKey("FK_CartaPorte_IdGuidComprobante", "Comprobantes", "IdGuidComprobante");
            }
        }

        public override void Down()
        {
            // Down drops CartaPorte on every provider without the existence check Up uses. It
            // therefore also removes a table that Up skipped because it already existed.
            Delete.Table("CartaPorte");
        }
    }
}
