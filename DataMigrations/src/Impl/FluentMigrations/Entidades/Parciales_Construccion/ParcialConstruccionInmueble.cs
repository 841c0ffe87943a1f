/*
 * Migration version 87 creates the parcialConstruccionInmueble table. It holds a street address
 * (calle, exterior and interior numbers, colonia, municipio, estado, codigoPostal and others), a
 * UUID, a procedencia code and a required idGuidParcialConstruccion that is a foreign key to
 * parcialConstruccion. Up issues two identical create statements, one guarded for SQLite and one
 * for MySQL, so on other engines nothing is created here; version 95 creates the table for SQL
 * Server. Down follows the same engine split.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Parciales_Construccion
{
    [Migration(87)]
    public class ParcialConstruccionInmueble : Migration
    {
        public override void Up()
        {
            // Because the check comes before the engine conditions, a table that already exists on
            // any engine skips both creates, so Up does not fail on a database that has it.
            if (!Schema.Table("parcialConstruccionInmueble").Exists())
            {
                /*Agregar a las bases de datos sqlite*/
                this.IfDatabase("Sqlite")
                    .Create.Table("parcialConstruccionInmueble")
                .WithColumn("calle").AsString(200).NotNullable()
                .WithColumn("numeroExterior").AsString(60).Nullable()
                .WithColumn("numeroInterior").AsString(60).Nullable()
                .WithColumn("colonia").AsString(200).Nullable()
                .WithColumn("localidad").AsString(200).Nullable()
                .WithColumn("referencia").AsString(200).Nullable()
                .WithColumn("municipio").AsString(200).Nullable()
                .WithColumn("estado").AsString(3).NotNullable() // c_Estado
                .WithColumn("codigoPostal").AsString(6).NotNullable() // c_CodigoPostal
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("procedencia").AsString(2).Nullable()
                .WithColumn("idGuidParcialConstruccion").AsString(37).NotNullable()
                .ForeignKey("FK_parcialContruccionInmueble", "parcialConstruccion", "idGuidParcialConstruccion");

                // This MySQL definition repeats the SQLite one column for column, as does version
                // 95 for SQL Server. A column change made in one place must be repeated in all
                // three to keep the engines' schemas equal.
                this.IfDatabase("Mysql")
                    .Create.Table("parcialConstruccionInmueble")
                .WithColumn("calle").AsString(200).NotNullable()
                .WithColumn("numeroExterior").AsString(60).Nullable()
                .WithColumn("numeroInterior").AsString(60).Nullable()
                .WithColumn("colonia").AsString(200).Nullable()
                .WithColumn("localidad").AsString(200).Nullable()
                .WithColumn("referencia").AsString(200).Nullable()
                .WithColumn("municipio").AsString(200).Nullable()
                .WithColumn("estado").AsString(3).NotNullable() // c_Estado
                .WithColumn("codigoPostal").AsString(6).NotNullable() // c_CodigoPostal
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("procedencia").AsString(2).Nullable()
                .WithColumn("idGuidParcialConstruccion").AsString(37).NotNullable()
                .ForeignKey("FK_parcialContruccionInmueble", "parcialConstruccion", "idGuidParcialConstruccion");
            }
        }

        /// <summary>
        /// Drops the table only on SQLite and MySQL, the engines where this version creates it;
        /// on SQL Server version 95 drops it.
        /// </summary>
        public override void Down()
        {
            IfDatabase("Sqlite", "Mysql").Delete.Table("parcialConstruccionInmueble");
        }
    }
}
