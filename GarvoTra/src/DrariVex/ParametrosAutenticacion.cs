/*
 * Empty class, with no members or behaviour of its own.
 */
namespace DrariVex
{
    public class ParametrosAutenticacion
    {
    }
}
