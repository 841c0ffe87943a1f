/*
 * Empty class; it declares no members and builds nothing.
 */
namespace DrariVex
{
    public class ParametrosBuilder
    {
    }
}
