namespace Common.Enumerados
{
    /// <summary>
    /// Version numbers of the waybill migrations that are kept in one place. They follow the
    /// CartaPorte migration (1394697509) and the tables their foreign keys point at.
    /// </summary>
    public static class ConstantesMigraciones
    {
        public const long CARTAPORTEMERCANCIASTRANSPORTEFERROVIARIO = 1394697521;

        public const long CARTAPORTEMERCANCIASTRANSPORTEMARITIMO = 1394697522;

        public const long CARTAPORTEFIGURATRANSPORTETIPOSFIGURADOMICILIO = 1394697527;
    }
}
