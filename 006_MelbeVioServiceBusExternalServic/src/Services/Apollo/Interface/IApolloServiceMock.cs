/*
 * Mock contract: GetMock returns an array of T for a model, endpoint, page number and size;
 * GetMessageIO returns an integer per model.
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using System.Threading.Tasks;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Interface
{
    public interface IApolloServiceMock
    {
        Task<T[]> GetMock<T>(CanonicalModel model, string endPointApi, int pageNumber, int pageSize)
                where T : class, new();

        Task<int> GetMessageIO(CanonicalModel model);
    }
}
