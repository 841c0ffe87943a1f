/*
 * compress takes no arguments, so its inputs must be set on the implementing object.
 */
namespace Common.src.IO.FileStream.ZIP.Contratos
{
    public interface IZIPCompressProvider
    {

        void compress();
    }
}
