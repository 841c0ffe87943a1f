/*
 * As schema version 135, removes any default constraint on ConsultasWSSAT.Estatus, restates that
 * column as a nullable 100-character string on SQL Server, SQLite and MySQL, and adds a
 * TipoConsulta column if it is absent. The two changes are guarded separately, so one can run when
 * the other is skipped. Down removes only TipoConsulta.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Certificados
{
    [Migration(135)]
    public class ModificarColEstatusConsultasWSSAT : FluentMigrator.Migration
    {
        public override void Up()
        {
            if (Schema.Table("ConsultasWSSAT").Column("Estatus").Exists())
            {
                // Runs on every database; SQL Server refuses to alter a column while a default
                // constraint depends on it, so the default goes first.
                Delete.DefaultConstraint()
               .OnTable("ConsultasWSSAT")
               .OnColumn("Estatus");
                // A second pass in raw SQL looks up the name of any default still bound to Estatus
                // in sys.columns and drops it by that name; when the lookup returns NULL, nothing
                // is dropped.
                IfDatabase("SqlServer").Execute.Sql(@"DECLARE @default VARCHAR(20)

                SELECT @default = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS
                        WHERE [object_id] = OBJECT_ID('[dbo].[ConsultasWSSAT]') AND [name] = 'Estatus';
                       IF(@default IS NOT NULL)
                        BEGIN
                        IF EXISTS(SELECT *FROM sys.foreign_keyS WHERE name =+@default)
                        EXEC('ALTER TABLE [dbo].[ConsultasWSSAT] NOCHECK CONSTRAINT ' + @default);
                        DECLARE @ObjectName NVARCHAR(20)
                        SELECT @ObjectName = OBJECT_NAME([default_object_id]) FROM SYS.COLUMNS
                        WHERE [object_id] = OBJECT_ID('[dbo].[ConsultasWSSAT]') AND [name] = 'Estatus';
                        EXEC('ALTER TABLE [dbo].[ConsultasWSSAT] DROP CONSTRAINT IF EXISTS ' + @ObjectName)
            		    END;
                      ");
                IfDatabase("SqlServer").Alter.Column("Estatus").OnTable("ConsultasWSSAT").AsString(100).Nullable();
                IfDatabase("Sqlite").Alter.Column("Estatus").OnTable("ConsultasWSSAT").AsString(100).Nullable();
                // On MySQL the column stays nullable, as on the other databases, so existing
                // NULL values in Estatus are kept.
                IfDatabase("Mysql").Alter.Column("Estatus").OnTable("ConsultasWSSAT").AsString(100).Nullable();
            }
            // Checked apart from Estatus, so TipoConsulta is added even when Estatus is missing.
            if (!Schema.Table("ConsultasWSSAT").Column("TipoConsulta").Exists())
            {
                Alter.Table("ConsultasWSSAT")
                  .AddColumn("TipoConsulta").AsString(5).Nullable();
            }
            
        }

        public override void Down()
        {
            if (Schema.Table("ConsultasWSSAT").Column("TipoConsulta").Exists())
            {
                Delete.Column("TipoConsulta").FromTable("ConsultasWSSAT");
            }
        }

    }
}
