using MySql.Data.MySqlClient;

namespace Tests.Support
{
    /// <summary>Empty MariaDB databases on 127.0.0.1 (user and password cfdi, as .ci/mariadb creates them).</summary>
    public static class TestDatabase
    {
        public const string Host = "127.0.0.1";
        public const string User = "cfdi";
        public const string Password = "cfdi";

        /// <summary>Drops and creates the database, then returns a connection string to it.</summary>
        public static string Fresh(string name)
        {
            using (var c = new MySqlConnection($"Server={Host};Uid={User};Pwd={Password};SslMode=None"))
            {
                c.Open();
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = $"DROP DATABASE IF EXISTS `{name}`; CREATE DATABASE `{name}` CHARACTER SET utf8mb4;";
                    cmd.ExecuteNonQuery();
                }
            }
            return $"Server={Host};Database={name};Uid={User};Pwd={Password};SslMode=None;AllowUserVariables=True";
        }
    }
}
