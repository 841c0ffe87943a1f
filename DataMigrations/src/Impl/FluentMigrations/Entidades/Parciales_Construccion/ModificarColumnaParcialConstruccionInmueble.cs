/*
 * Migration version 95 creates the parcialConstruccionInmueble address table on SQL Server only.
 * It uses the same columns, and the same foreign key from idGuidParcialConstruccion to
 * parcialConstruccion, that version 87 creates on SQLite and MySQL. Between the two versions each
 * of the three engines gets the table, and each version's Down removes it only on the engines that
 * version created it on.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Parciales_Construccion
{
    [Migration(95)]
    public class ModificarColumnaParcialConstruccionInmueble : Migration
    {
        public override void Up()
        {
            // The existence check runs on every engine, but the SqlServer condition below still
            // limits creation to SQL Server. On SQLite and MySQL, version 87 has normally created
            // the table already, so the check is false there. On SQL Server, a table that already
            // exists is left as it is.
            if (!Schema.Table("parcialConstruccionInmueble").Exists())
            {
                
                /*Agregar a la base de datos sqlserver*/
                this.IfDatabase("SqlServer")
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

        public override void Down()
        {
            // Rolling back 95 drops the table only on SQL Server, the only engine where 95 creates
            // it; on SQLite and MySQL version 87 drops it.
            IfDatabase("SqlServer").Delete.Table("parcialConstruccionInmueble");
        }
    }
}
