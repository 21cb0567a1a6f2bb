/*
 * Contract whose ValidForSave asynchronously returns a bool deciding whether saving may proceed.
 */
using System.Threading.Tasks;

namespace PeldeRex.Interfaces
{
    public interface ISaveValidationContainer
    {
        Task<bool> ValidForSave();
    }
}
