namespace BlackList
{
    /// <summary>
    /// Result of one black-list query.
    /// </summary>
    public interface IConsulta
    {
        Contribuyente getContribuyente();
        bool isConsultaBlackList();
    }
}
