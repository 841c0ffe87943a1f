/*
 * Creates the parcialConstruccion table, keyed by idGuidParcialConstruccion and linked through
 * IdGuidComprobante to Comprobantes, with one creation path per engine: the fluent builder for
 * SQLite and MySQL, and a raw T-SQL script for SQL Server. All three paths sit behind one
 * existence test, so a database that already has the table gets no change. Down drops the table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Parciales_Construccion
{
    /// <summary>
    /// Version 86 puts this before migration 94, which repeats the creation for MySQL and SQL
    /// Server only.
    /// </summary>
    [Migration(86)]
    public class ParcialConstruccion : Migration
    {
        public override void Up()
        {
            // The test runs once for every engine, so if the table exists, none of the IfDatabase
            // blocks below adds anything.
            if (!Schema.Table("parcialConstruccion").Exists())
            {
                // The SQLite and MySQL definitions are identical, and each block applies only when
                // the running processor matches its engine name, so at most one of them takes
                // effect.
                IfDatabase("Sqlite").Create.Table("parcialConstruccion")
                    .WithColumn("idGuidParcialConstruccion").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("version").AsString(5).NotNullable()
                    .WithColumn("numeroPerLicoAut").AsString(50).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable().NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable().ForeignKey("FK_ParcialConstruccion_IdGuidComprobante", "Comprobantes", "IdGuidComprobante");
                IfDatabase("Mysql").Create.Table("parcialConstruccion")
                    .WithColumn("idGuidParcialConstruccion").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("version").AsString(5).NotNullable()
                    .WithColumn("numeroPerLicoAut").AsString(50).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable().NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable().ForeignKey("FK_ParcialConstruccion_IdGuidComprobante", "Comprobantes", "IdGuidComprobante");

                // The T-SQL looks up the data type of Comprobantes.IdGuidComprobante so that the
                // referencing column can match it. For example, a varchar column in Comprobantes
                // sends execution to the ELSE branch, which creates IdGuidComprobante as
                // varchar(36). Apart from that, both branches are the same, with a clustered
                // primary key and an unnamed foreign key.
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

        public override void Down()
        {
            // Dropping the referencing table also removes its foreign key to Comprobantes, so no
            // separate constraint deletion is needed first.
            Delete.Table("parcialConstruccion");
        }
    }
}
