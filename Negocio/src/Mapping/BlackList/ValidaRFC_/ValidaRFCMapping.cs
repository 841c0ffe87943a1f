/*
 * Declares a static class with no members, so it maps nothing.
 */
namespace Negocio.src.Mapping.BlackList.ValidaRFC_
{
    public static class ValidaRFCMapping
    {

    }

}
