namespace GarvoTra.Impl
{
    /// <summary>
    /// Contract of ConsumosImpl, which declares no members.
    /// </summary>
    public interface IConsumosImpl
    {
    }
}
