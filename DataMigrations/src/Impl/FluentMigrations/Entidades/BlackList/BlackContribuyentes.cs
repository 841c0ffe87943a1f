/*
 * Creates the parent table of contributor records that migrations 65 and 66 point their foreign
 * keys at, keyed by a 40-character string identifier. FluentMigrator applies migrations in
 * ascending version order, so this one runs first on upgrade and its Down runs last on rollback.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.BlackList
{
    [Migration(64, TransactionBehavior.Default, null)]
    public class BlackContribuyentes : Migration
    {
        public override void Up()
        {
            // Up does nothing when the table already exists, so a database that has it is left
            // unchanged, while Down drops the table with no such check.
            if(!Schema.Table("BlackContribuyentes").Exists()) 
            {
                Create.Table("BlackContribuyentes")
                .WithColumn("IdGuidContribuyente").AsString(40).NotNullable().PrimaryKey()
                .WithColumn("RFC").AsString(13).Nullable()
                .WithColumn("RazonSocial").AsString(150).Nullable()
                .WithColumn("TipoPersona").AsString(50).Nullable()
                .WithColumn("IsCreditos").AsString(50).Nullable()
                .WithColumn("IsLocalizaciones").AsString(50).Nullable()
                .WithColumn("IsOperacionesInexistentes").AsString(50).Nullable()
                .WithColumn("IsEstatusSAT").AsString(50).Nullable()
                .WithColumn("IsLCO").AsString(50).Nullable()
                .WithColumn("OrigenProcedencia").AsString(10).Nullable()
                .WithColumn("FechaActualizacion").AsDateTime().Nullable();
            }
        }

        public override void Down() =>                 
                Delete.Table("BlackContribuyentes");        
    } 
}
