/*
 * Contract for reading the connector configuration as an Engines object and for submitting one,
 * with success reported as a bool.
 */
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Conector;
using System.Threading.Tasks;

namespace ConectorWebApi.Domain.Interface
{
    public interface IConectorConfigJsonService
    {
        Task<Engines> GetConfigJsonConector(GetConfigJsonConectorRequest request);
        Task<bool> SetConfigJsonConector(SetConfigJsonConectorRequest request);
    }
}
