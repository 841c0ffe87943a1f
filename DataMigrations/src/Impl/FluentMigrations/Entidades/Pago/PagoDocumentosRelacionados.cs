/*
 * Migration 48 creates the PagoDocumentosRelacionados table, linked to Pago through IdGuidPago,
 * then adds a composite index on IdDocumento, UUID and Procedencia using raw SQL chosen per
 * database engine. Each step checks the schema first, so the table and indexes are created only
 * when missing. Down drops the whole table.
 */
using FluentMigrator;
using System;
using System.Linq;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
	[Migration(48)]
	public class PagoDocumentosRelacionados : Migration
	{
		public override void Up()
		{
			if(!Schema.Table("PagoDocumentosRelacionados").Exists())
			{
				// IdDocumentoRelacionado is an auto-increment key, and the foreign key means a
				// Pago table with an IdGuidPago column must already exist when this runs.
				Create.Table("PagoDocumentosRelacionados")
					.WithColumn("IdDocumentoRelacionado").AsInt32().NotNullable().Identity().PrimaryKey()
					.WithColumn("IdDocumento").AsString(37).NotNullable()
					.WithColumn("Serie").AsString(25).Nullable()
					.WithColumn("FOLIO").AsString(40).Nullable()
					.WithColumn("MONEDA").AsString(10).NotNullable()
					.WithColumn("TipoCambio").AsString(10).Nullable()
					.WithColumn("MetodoPago").AsString(10).Nullable()
					.WithColumn("NumeroParcialidad").AsString(11).Nullable()
					.WithColumn("ImporteSaldoAnterior").AsDecimal(15, 6).Nullable()
					.WithColumn("ImportePagado").AsDecimal(15, 6).Nullable()
					.WithColumn("ImporteSaldoInsoluto").AsDecimal(15, 6).Nullable()
					.WithColumn("UUID").AsString(36).NotNullable()
					.WithColumn("Procedencia").AsString(2).Nullable()
					.WithColumn("IdGuidPago").AsString(37).NotNullable().ForeignKey("Pago", "IdGuidPago");
			}

			// MySQL and SQL Server share this index name; IfDatabase makes each statement run only
			// on its matching engine.
			if (!Schema.Table("PagoDocumentosRelacionados").Index("index_pagodocumentosrelacionados").Exists())
			{
				IfDatabase("Mysql").Execute.Sql("ALTER TABLE `PagoDocumentosRelacionados` ADD INDEX `index_pagodocumentosrelacionados`(IdDocumento,UUID,Procedencia)");
				IfDatabase("SqlServer").Execute.Sql("CREATE INDEX index_pagodocumentosrelacionados ON PagoDocumentosRelacionados(IdDocumento,UUID,Procedencia)");
			}

			// SQLite uses a different index name, so it gets its own existence check; on MySQL or
			// SQL Server this block emits nothing.
			if (!Schema.Table("PagoDocumentosRelacionados").Index("idx_PagoDocumentosRelacionados").Exists())
				IfDatabase("Sqlite").Execute.Sql("CREATE INDEX idx_PagoDocumentosRelacionados ON 'PagoDocumentosRelacionados' ('IdDocumento','UUID','Procedencia')");
		}

		public override void Down()
		{
			// Dropping the table also removes its indexes.
			Delete.Table("PagoDocumentosRelacionados");
		}
	}
}
