/*
 * Creates the parcialConstruccion table if it is still absent, with the same columns and foreign
 * key to Comprobantes that migration 86 uses, but only for MySQL and SQL Server, since no SQLite
 * block exists here. Up tests for the table once, then each IfDatabase block takes effect only on
 * its own engine.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Parciales_Construccion
{
    /// <summary>
    /// Version 94 sorts after 86, so where migration 86 already built the table, this Up finds it
    /// and adds nothing.
    /// </summary>
    [Migration(94)]
    public class ModificarColumnaParcialConstruccion : Migration
    {
        public override void Up()
        {
            // The test guards both engine blocks, since without it CREATE TABLE would fail on a
            // database that already has the table.
            if (!Schema.Table("parcialConstruccion").Exists())
            {
	            // The MySQL foreign key gets the explicit name
	            // FK_ParcialConstruccion_IdGuidComprobante, while the SQL Server script below
	            // leaves its constraint for the server to name.
	            IfDatabase("Mysql").Create.Table("parcialConstruccion")
                    .WithColumn("idGuidParcialConstruccion").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("version").AsString(5).NotNullable()
                    .WithColumn("numeroPerLicoAut").AsString(50).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable().NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable().ForeignKey("FK_ParcialConstruccion_IdGuidComprobante", "Comprobantes", "IdGuidComprobante");

                // The script reads the declared type of Comprobantes.IdGuidComprobante and gives
                // the new column the same kind, because SQL Server rejects a foreign key whose
                // columns differ in type: 'nvarchar' yields nvarchar(36), any other value
                // varchar(36). If the lookup finds no row, @result stays NULL, the comparison is
                // not true, and the ELSE branch runs.
                IfDatabase("SqlServer").Execute.Sql(@" DECLARE @result VARCHAR(10)
                     SET @result = (SELECT  data_type FROM INFORMATION_SCHEMA.COLUMNS  where table_name = 'Comprobantes'
                                    and COLUMN_NAME='IdGuidComprobante')

                                      IF @result ='nvarchar'
                                        BEGIN
                                        CREATE TABLE [dbo].[parcialConstruccion](
	                                    [idGuidParcialConstruccion] [nvarchar](37) NOT NULL,
	                                    [version] [nvarchar](5) NOT NULL,
	                                    [numeroPerLicoAut] [nvarchar](50) NOT NULL,
	                                    [IdGuidComprobante] [nvarchar](36) NOT NULL,
	                                    [UUID] [nvarchar](36) NOT NULL,
	                                    [Procedencia] [nvarchar](2) NULL,
                                    PRIMARY KEY CLUSTERED 
                                    (
	                                    [idGuidParcialConstruccion] ASC
                                    ) ON [PRIMARY],

                                      FOREIGN KEY (IdGuidComprobante) REFERENCES comprobantes(IdGuidComprobante))


                                        END
                                        ELSE
                                        BEGIN
                                       CREATE TABLE [dbo].[parcialConstruccion](
	                                    [idGuidParcialConstruccion] [nvarchar](37) NOT NULL,
	                                    [version] [nvarchar](5) NOT NULL,
	                                    [numeroPerLicoAut] [nvarchar](50) NOT NULL,
	                                    [IdGuidComprobante] [varchar](36) NOT NULL,
	                                    [UUID] [nvarchar](36) NOT NULL,
	                                    [Procedencia] [nvarchar](2) NULL,
                                    PRIMARY KEY CLUSTERED 
                                    (
	                                    [idGuidParcialConstruccion] ASC
                                    ) ON [PRIMARY],

                                      FOREIGN KEY (IdGuidComprobante) REFERENCES comprobantes(IdGuidComprobante))
                                        END;
                            ");
            }
        }

        /// <summary>
        /// Migration 86 creates the table on every engine, so Up finds it and creates nothing, and
        /// Down leaves it to 86's rollback.
        /// </summary>
        public override void Down()
        {
        }
    }
}
