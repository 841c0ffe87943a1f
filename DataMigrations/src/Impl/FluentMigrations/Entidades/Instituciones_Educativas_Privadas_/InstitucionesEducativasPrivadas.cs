/*
 * Creates the InstitucionesEducativasPrivadas table, each row tied to one Conceptos row, with the
 * DDL chosen per database engine. Up acts only when the table is absent, and IfDatabase limits
 * each of the three builders to its own engine, so at most one of them takes effect on a given
 * connection. SQLite and MySQL share one fluent definition. SQL Server uses raw T-SQL so the
 * foreign-key column's type can follow that of Conceptos.IdGuidConcepto. Down drops the table
 * whatever the engine.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Instituciones_Educativas_Privadas_
{
    [Migration(137)]
    public class InstitucionesEducativasPrivadas : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("InstitucionesEducativasPrivadas").Exists())
            {
                // The SQLite definition names its foreign key
                // FK_EducativasPrivadas_IdGuidComprobante on Conceptos.IdGuidConcepto. It makes
                // CURP nullable and UUID 40 characters, while the SQL Server script uses NOT NULL
                // and 36.
                IfDatabase("Sqlite").Create.Table("InstitucionesEducativasPrivadas")
                .WithColumn("IdInstitucionesEducativasPrivadas").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("Version").AsString(5).NotNullable().WithColumn("NombreAlumno").AsString(300).NotNullable()
                .WithColumn("CURP").AsString(30).Nullable()
                .WithColumn("NivelEducativo").AsString(200).Nullable()
                .WithColumn("AutRVOE").AsString(150).Nullable()
                .WithColumn("RfcPago").AsString(30).Nullable().WithColumn("UUID").AsString(40).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidConcepto").AsString(37).NotNullable().ForeignKey("FK_EducativasPrivadas_IdGuidComprobante", "Conceptos", "IdGuidConcepto");

                // The MySQL definition repeats the SQLite one column for column, so a change to
                // either should be copied to the other.
                IfDatabase("Mysql").Create.Table("InstitucionesEducativasPrivadas")
                .WithColumn("IdInstitucionesEducativasPrivadas").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("Version").AsString(5).NotNullable()
                .WithColumn("NombreAlumno").AsString(300).NotNullable()
                .WithColumn("CURP").AsString(30).Nullable()
                .WithColumn("NivelEducativo").AsString(200).Nullable()
                .WithColumn("AutRVOE").AsString(150).Nullable()
                .WithColumn("RfcPago").AsString(30).Nullable()
                .WithColumn("UUID").AsString(40).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidConcepto").AsString(37).NotNullable().ForeignKey("FK_EducativasPrivadas_IdGuidComprobante", "Conceptos", "IdGuidConcepto");

                // The script reads the type of Conceptos.IdGuidConcepto from
                // INFORMATION_SCHEMA.COLUMNS. If that type is nvarchar, the new IdGuidConcepto
                // column is nvarchar(37); otherwise it is varchar(37), because SQL Server requires
                // a foreign-key column to match the referenced column's type. For example, a
                // varchar parent, or a NULL result when no such column is found, takes the ELSE
                // branch. Apart from that one column, both branches create the same table: a
                // clustered primary key on the identity column starting at 1, and an unnamed
                // foreign key.
                IfDatabase("SqlServer").Execute.Sql(" DECLARE @result VARCHAR(10)\r\n                          SET @result = (SELECT  data_type FROM INFORMATION_SCHEMA.COLUMNS  where table_name = 'Conceptos'\r\n                          and COLUMN_NAME='IdGuidConcepto')\r\n\r\n                                  IF @result ='nvarchar'\r\n                                    BEGIN\r\n                                    CREATE TABLE [dbo].[InstitucionesEducativasPrivadas](\r\n\t                                [IdInstitucionesEducativasPrivadas] [int] IDENTITY(1,1) NOT NULL,\r\n\t                                [Version] [nvarchar](5) NOT NULL,\r\n\t                                [NombreAlumno] [nvarchar](300) NOT NULL,\r\n\t                                [CURP] [nvarchar](30) NOT NULL,\r\n\t                                [NivelEducativo] [nvarchar](200) NULL,\r\n\t                                [AutRVOE] [nvarchar](150) NULL,\r\n\t                                [RfcPago] [nvarchar](30) NULL,\r\n\t                                [IdGuidConcepto] [nvarchar](37) NOT NULL,\r\n\t                                [UUID] [nvarchar](36) NOT NULL,\r\n\t                                [Procedencia] [nvarchar](2) NULL,\r\n                                PRIMARY KEY CLUSTERED \r\n                                (\r\n\t                                [IdInstitucionesEducativasPrivadas] ASC\r\n                                ) ON [PRIMARY],\r\n\r\n                                  FOREIGN KEY (IdGuidConcepto) REFERENCES conceptos(IdGuidConcepto))\r\n                                    END\r\n                                    ELSE\r\n                                    BEGIN\r\n                                    CREATE TABLE [dbo].[InstitucionesEducativasPrivadas](\r\n\t                                [IdInstitucionesEducativasPrivadas] [int] IDENTITY(1,1) NOT NULL,\r\n\t                                [Version] [nvarchar](5) NOT NULL,\r\n\t                                [NombreAlumno] [nvarchar](300) NOT NULL,\r\n\t                                [CURP] [nvarchar](30) NOT NULL,\r\n\t                                [NivelEducativo] [nvarchar](200) NULL,\r\n\t                                [AutRVOE] [nvarchar](150) NULL,\r\n\t                                [RfcPago] [nvarchar](30) NULL,\r\n\t                                [IdGuidConcepto] [varchar](37) NOT NULL,\r\n\t                                [UUID] [nvarchar](36) NOT NULL,\r\n\t                                [Procedencia] [nvarchar](2) NULL,\r\n                                PRIMARY KEY CLUSTERED \r\n                                (\r\n\t                                [IdInstitucionesEducativasPrivadas] ASC\r\n                                ) ON [PRIMARY],\r\n\r\n                                  FOREIGN KEY (IdGuidConcepto) REFERENCES conceptos(IdGuidConcepto))\r\n                                   END;\r\n                                ");
            }
        }

        public override void Down()
        {
            // One delete covers all three engines, so Down needs no IfDatabase split.
            Delete.Table("InstitucionesEducativasPrivadas");
        }
    }
}
