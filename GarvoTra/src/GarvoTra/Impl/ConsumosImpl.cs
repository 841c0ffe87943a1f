/*
 * Implements IConsumosImpl with only an empty parameterless constructor and no other members.
 */
using DrariVex.Impl.Http;
using DrariVex.Impl.Utils;
using GarvoTra.Model;

namespace GarvoTra.Impl
{
    public class ConsumosImpl:IConsumosImpl
    {


        public ConsumosImpl()
        {


        }
    }


}
