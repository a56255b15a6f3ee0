namespace Planes.ObjectPool
{
    // Refresh is called on every spawn of a pooled copy, after it is activated.
    public interface IPoolObject
    {
        void Refresh();
    }
}
