/*
 * Generic holder whose entity is assigned by a setter and read back.
 */
namespace com.oblania.API.Implementation
{
    internal interface IEntityContainer<T>
    {
        void SetEntity(T entity);

        T Entity { get; }
    }
}
