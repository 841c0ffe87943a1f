namespace Common.Enum
{
    /// <summary>
    /// Service used for the CIEC download (see TipoDescargaWSParse).
    /// </summary>
    public enum TipoDescargaWS
    {
        WS_Gateway_CS,
        WS_Privado,
        TEST,
        DUMMY,
        LocalServiceSW,
        LocalServiceProxy,
        WS_ISO
    }
}
