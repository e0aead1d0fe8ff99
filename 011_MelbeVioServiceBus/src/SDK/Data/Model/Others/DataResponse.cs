/*
 * Holds an array of entities with optional min and max versions and a string form; setting Data
 * also sets Count to the array length.
 */
using MelbeVio.ServiceBus.Data.Model.Engine;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Others
{
    public class DataResponse
    {
        #region DECLARATIONS

        private IEntity[] data;

        #endregion DECLARATIONS

        #region PUBLIC PROPERTIES

        public long? MaxVersion { get; set; }

        public long? MinVersion { get; set; }

        public int Count { get; set; }

        public string DataString { get; set; }


        #endregion PUBLIC PROPERTIES


        #region ACCESSM


        public IEntity[] Data
        {
            get => data;
            set => data = AjustCount(value);
        }

        #endregion ACCESS

        #region PRIVATE METHODS

        /// <summary>
        /// Assigning null to Data throws here because Length is read first, and the stored array
        /// stays unchanged.
        /// </summary>
        IEntity[] AjustCount(IEntity[] value)
        {
            Count = value.Length;
            return value;
        }

        /// <summary>
        /// Serializes only the Data array, not the counts, versions or DataString.
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(Data);
        }

        #endregion
    }
}
