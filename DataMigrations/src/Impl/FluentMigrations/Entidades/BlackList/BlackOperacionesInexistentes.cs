/*
 * Migration 67 creates BlackOperacionesInexistentes, with each row tied to a row in
 * BlackContribuyentes, and Down drops it. Its columns fall into three stages: presumption,
 * operation and sentence. Each stage has a number, a date, SAT and DOF publication dates and an
 * update date, and the sentence stage also has SentenciaDesde. Only the identity key and the
 * BlackContribuyentes link are required, so a row may record any subset of the stages.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.BlackList
{

    [Migration(67)]
    public class BlackOperacionesInexistentes : Migration
    {
        public override void Up()
        {
            // Because of the foreign key, BlackContribuyentes must already exist with an
            // IdGuidContribuyente column that matches the 40-character string used here.
            if (!Schema.Table("BlackOperacionesInexistentes").Exists())
            {

                Create.Table("BlackOperacionesInexistentes")
                    .WithColumn("IdOperacionInexistente").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("Situacion").AsString(150).Nullable()
                        //Presuntos
                    .WithColumn("NumeroOficioPresuncion").AsString(60).Nullable()
                    .WithColumn("FechaOficionPresuncion").AsDateTime().Nullable()
                    .WithColumn("FechaPublicadoSATPresunto").AsDateTime().Nullable()
                    .WithColumn("FechaPublicadoDOFPresunto").AsDateTime().Nullable()
                    .WithColumn("FechaActualizacionPresunto").AsDateTime().Nullable()
                        //Operaciones
                    .WithColumn("NumeroOperacion").AsString(60).Nullable()
                    .WithColumn("FechaOperacion").AsDateTime().Nullable()
                    .WithColumn("FechaPublicadoSatOperacion").AsDateTime().Nullable()
                    .WithColumn("FechaPublicadoDofOperacion").AsDateTime().Nullable()
                    .WithColumn("FechaActualizacionOperacion").AsDateTime().Nullable()
                    .WithColumn("SentenciaDesde").AsString(100).Nullable()
                    .WithColumn("NumeroOficioSentencia").AsString(100).Nullable()
                    .WithColumn("FechaOficioSentencia").AsDateTime().Nullable()
                    .WithColumn("FechaPublicadoSatSentencia").AsDateTime().Nullable()
                    .WithColumn("FechaPublicadoDofSentencia").AsDateTime().Nullable()
                    .WithColumn("FechaActualizacionSentencia").AsDateTime().Nullable()
                    
                    .WithColumn("IdGuidContribuyente").AsString(40).NotNullable()
                    .ForeignKey("FK_BlackOperacionesInexistentes_IdGuidContribuyente", "BlackContribuyentes", "IdGuidContribuyente")
                    
                ;
            }
            
        }

        /// <summary>
        /// Down drops the table without checking that it exists, unlike the guarded Up.
        /// </summary>
        public override void Down()
        {
            Delete.Table("BlackOperacionesInexistentes");
        }
    }
}
