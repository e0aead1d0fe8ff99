/*
 * Reads the connector's settings.json from the folder named by AppClientSetting.ConectorApolloPath
 * and returns it as an Engines object. WriteFileUtil does the file reading and parsing.
 */
using ConectorWebApi.Domain.Helpers;
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Conector;
using ConectorWebApi.Domain.Interface;
using ConectorWebApi.Model.Interface;
using ConectorWebApi.Repository.Interface;
using System;
using System.Threading.Tasks;

namespace ConectorWebApi.Domain.Service
{
    public class ConectorConfigJsonService : IConectorConfigJsonService
    {
        public ConectorConfigJsonService()
        {
        }

        public async Task<Engines> GetConfigJsonConector(GetConfigJsonConectorRequest request)
        {
            // The path is ConectorApolloPath plus "/settings.json". The read runs synchronously,
            // so the returned task is already complete.
            var result = WriteFileUtil.ReadFileConfigJsonConector($"{request.AppClientSetting.ConectorApolloPath}/settings.json");
            return result;
        }

        public async Task<bool> SetConfigJsonConector(SetConfigJsonConectorRequest request)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

    }
}
