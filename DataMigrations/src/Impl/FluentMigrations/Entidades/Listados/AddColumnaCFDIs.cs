/*
 * Adds nullable text columns to the cfdi_todos table through three FluentMigrator migrations,
 * numbered 108, 129 and 145, which the runner applies in ascending version order. Each Up reads
 * the current schema first and alters the table only when its columns are absent. Each Down drops
 * the columns that its Up adds.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    [Migration(108)]
    public class AddColumnaUsoCFDITodos : Migration
    {
        public override void Up()
        {
            // When UsoCFDI already exists, the alter is skipped and Up completes without changing
            // the table.
            if (!Schema.Table("cfdi_todos").Column("UsoCFDI").Exists())
            {
                Alter.Table("cfdi_todos")
                .AddColumn("UsoCFDI").AsString(50).Nullable();
            }
        }

        public override void Down()
        {
            // Drops only the UsoCFDI column; the cfdi_todos table and its other columns and rows
            // are kept.
            Delete.Column("UsoCFDI").FromTable("cfdi_todos");
        }
    }

    [Migration(129)]
    public class AddColumnaCancelableEstatusCancelacionTodos : Migration
    {
        public override void Up()
        {
            // All four columns must be absent for any to be added. If only Cancelable exists, for
            // example, none of the other three are created.
            if (!Schema.Table("cfdi_todos").Column("Cancelable").Exists() &&
                !Schema.Table("cfdi_todos").Column("EstatusCancelacion").Exists() &&
                !Schema.Table("cfdi_todos").Column("Motivo").Exists() &&
                !Schema.Table("cfdi_todos").Column("UUIDSustitucion").Exists()
                )
            {
                Alter.Table("cfdi_todos")
                .AddColumn("Motivo").AsString(500).Nullable()
                .AddColumn("UUIDSustitucion").AsString(40).Nullable()
                .AddColumn("Cancelable").AsString(150).Nullable()
                .AddColumn("EstatusCancelacion").AsString(150).Nullable();
            }
        }

        public override void Down()
        {
            // The drop runs with no existence check, and the four columns are removed in one
            // chained expression.
            Delete.Column("Motivo").Column("UUIDSustitucion").Column("Cancelable").Column("EstatusCancelacion").FromTable("cfdi_todos");
        }
    }

    [Migration(145)]
    public class AddColumnaFormaPagoTodos : Migration
    {
        public override void Up()
        {
            // As with UsoCFDI, an existing FormaPago column means the alter is skipped.
            if (!Schema.Table("cfdi_todos").Column("FormaPago").Exists())
            {
                Alter.Table("cfdi_todos")
                .AddColumn("FormaPago").AsString(200).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Column("FormaPago").FromTable("cfdi_todos");
        }
    }
}
