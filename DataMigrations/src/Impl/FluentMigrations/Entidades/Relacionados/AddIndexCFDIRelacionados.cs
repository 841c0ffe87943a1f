/*
 * Adds a composite index named idx_CFDIRelacionados on UUID and Procedencia of the
 * CFDIRelacionados table, issuing SQL specific to SQLite, MySQL or SQL Server; version 157 makes
 * it run after migration 36 creates that table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Relacionados
{
    [Migration(157)]
    public class AddIndexCFDIRelacionados : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("CFDIRelacionados").Index("idx_CFDIRelacionados").Exists())
            {    
                    IfDatabase("Sqlite")
                        .Execute.Sql("CREATE INDEX idx_CFDIRelacionados ON 'CFDIRelacionados' ('UUID','Procedencia')");
            }

            // Repeats the same existence check; since only the IfDatabase branch matching the
            // running database emits SQL, at most one CREATE is issued.
            if (!Schema.Table("CFDIRelacionados").Index("idx_CFDIRelacionados").Exists())
                {
                    IfDatabase("Mysql")
                        .Execute.Sql("ALTER TABLE `CFDIRelacionados` ADD FULLTEXT INDEX `idx_CFDIRelacionados`(UUID,Procedencia)");
                    IfDatabase("SqlServer")
                        .Execute.Sql("CREATE INDEX  idx_CFDIRelacionados ON CFDIRelacionados(UUID,Procedencia)");
                }
            }

        public override void Down()
        {
            // Guarded so rollback does nothing where no index was made, such as a database none of
            // the three branches matched.
            if (Schema.Table("CFDIRelacionados").Index("idx_CFDIRelacionados").Exists())
            {
                Delete.Index("idx_CFDIRelacionados").OnTable("CFDIRelacionados");
            }
        }
    }
}
