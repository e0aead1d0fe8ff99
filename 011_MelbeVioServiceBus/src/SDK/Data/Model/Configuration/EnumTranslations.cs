using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Configuration
{
    /// <summary>
    /// EnumsTranslations.json: for each enum (by type name), the value to send for each name Apollo gives.
    /// </summary>
    public class EnumTranslations
    {
        public List<EnumTranslation> Translation { get; set; }
    }

    public class EnumTranslation
    {
        public string Name { get; set; }
        public List<EnumValue> Values { get; set; }
    }

    public class EnumValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
