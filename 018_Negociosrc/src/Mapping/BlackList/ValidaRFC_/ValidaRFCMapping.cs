namespace Negocio.src.Mapping.BlackList.ValidaRFC_
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class ValidaRFCMapping
    {

    }

}
