/*
 * Migration 139 adds a nullable FechaPago date-time column to PagoDocumentosRelacionados and drops
 * it on rollback.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
	[Migration(139)]
	public class AddColumnFechaPagoDr :Migration
	{
		public override void Up()
		{
			// The existence check lets Up run against a table that already has the column without
			// attempting a duplicate add.
			if(!Schema.Table("PagoDocumentosRelacionados").Column("FechaPago").Exists())
			{
				Alter.Table("PagoDocumentosRelacionados")
					.AddColumn("FechaPago").AsDateTime().Nullable();
			}
		}
		public override void Down()
		{
			Delete.Column("FechaPago").FromTable("PagoDocumentosRelacionados");
		}
	}
}
