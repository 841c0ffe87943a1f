/*
 * As schema version 124, removes any default constraint from ConsultasWSSAT.RFCReceptor and, on
 * SQL Server only, restates the column as a nullable 300-character string; nothing happens when
 * the column is absent.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Certificados
{
    [Migration(124)]
    public class ModificarColRFCReceptorConsultasWSSAT : FluentMigrator.Migration
    {
        public override void Up()
        {
            if (Schema.Table("ConsultasWSSAT").Column("RFCReceptor").Exists())
            {
                // Unlike the ALTER below, this runs on all databases, not just SQL Server.
                Delete.DefaultConstraint()
               .OnTable("ConsultasWSSAT")
               .OnColumn("RFCReceptor");
                // Finds the name of any default still bound to RFCReceptor and drops it by that
                // name; when none is found, the IF skips the drop.
                IfDatabase("SqlServer").Execute.Sql(@"DECLARE @default VARCHAR(100)
                        SELECT @default = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS
                        WHERE [object_id] = OBJECT_ID('[dbo].[ConsultasWSSAT]') AND [name] = 'RFCReceptor'
                       IF(not @default is null )
                        BEGIN
                        DECLARE @ObjectName NVARCHAR(100)
                        SELECT @ObjectName = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS
                        WHERE [object_id] = OBJECT_ID('[dbo].[ConsultasWSSAT]') AND [name] = 'RFCReceptor';                    
                      EXEC ('ALTER TABLE [dbo].[ConsultasWSSAT] DROP CONSTRAINT IF EXISTS ' + @ObjectName)
                        END;
                      ");
                // Comes after both drops because SQL Server refuses to alter a column that a
                // default constraint depends on.
                IfDatabase("SqlServer").Alter.Column("RFCReceptor").OnTable("ConsultasWSSAT").AsString(300).Nullable();


            }
        }

        /// <summary>
        /// Up leaves RFCReceptor as migration 72 creates it (300 characters, nullable), so there is
        /// nothing to undo; the table and its data stay.
        /// </summary>
        public override void Down()
        {
        }

    }
}
