using System.Collections.Generic;
using System.Threading.Tasks;
using EltaVik;

namespace RhoLogic.Interfaces
{
    /// <summary>
    /// The storage calls every entity repository offers; only GetEmptyEntity is answered locally.
    /// </summary>
    public interface ICommonRepository<T>
    {
        T GetEmptyEntity();
        Task<IEnumerable<T>> GetAll();
        Task<T> GetById(int id);
        Task<IEnumerable<T>> GetAllForLookup();
        Task<int> Save(T value);
        Task<ValidForSaveResult> ValidForDelete(int id);
        Task DeleteById(int id);
    }
}
