/*
 * Declares the insert, update and delete operations a writer carries out for a single SQLInstance.
 */
namespace Bentley.EC.SQLAdapter
{
    public interface IInstanceWriter
    {
        void InsertInstance(SQLInstance instance);

        void UpdateInstance(SQLInstance instance);

        void DeleteInstance(SQLInstance instance);
    }
}
