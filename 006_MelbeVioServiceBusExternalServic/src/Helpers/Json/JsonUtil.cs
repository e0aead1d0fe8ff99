/*
 * Answers whether a JSON object holds a property, at the top level or inside nested object values,
 * and removes a top-level property from JSON text. GetPropertyJson checks the top level itself and
 * hands deeper searching to GetPropertyChildren. GetPropertyChildren re-parses each nested object
 * from its string form and recurses into it.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Helpers.Json
{
    public static class JsonUtil
    {
        public static bool GetPropertyJson(string json, string propertyName)
        {
            // A plain, case-sensitive substring test on the raw text screens the input before any
            // parsing; when it fails the result is false without parsing.
            if (json.Contains(propertyName))
            {
                JObject o2 = JObject.Parse(json);

                // Top-level names match ignoring case. Example: for {"a":{"b":1}} and "b", the top
                // level has only "a", so the search goes on to the children and finds "b" inside
                // "a".
                if (o2.Properties().Where(x => x.Name.ToUpper() == propertyName.ToUpper()).Any() == true)
                    return true;
                else
                  return GetPropertyChildren(o2, propertyName);
            }
            else
                return false;
        }

        private static bool GetPropertyChildren(Newtonsoft.Json.Linq.JObject obj, string propertyName)
        {
            bool retorno = false;

            foreach (var item in obj.Properties())
            {
                // Only non-empty objects are opened; arrays, scalars and {} fall to the exact name
                // check below.
                if (item.Value.Type == Newtonsoft.Json.Linq.JTokenType.Object && item.Value.HasValues == true)
                {
                    Newtonsoft.Json.Linq.JObject o2 = Newtonsoft.Json.Linq.JObject.Parse(item.Value.ToString());
                    if (o2.Properties().Where(x => x.Name.ToUpper() == propertyName.ToUpper()).Any() == true)
                        retorno = true;

                    if (o2.Properties().Where(x => x.Value.Type == Newtonsoft.Json.Linq.JTokenType.Object).Any() == true) 
                    {
                        var nameproperty = o2.Properties().Where(x => x.Value.Type == Newtonsoft.Json.Linq.JTokenType.Object).Select(x => x.Name).FirstOrDefault();
                        var property = o2.Properties().Where(x => x.Value.Type == Newtonsoft.Json.Linq.JTokenType.Object && x.Name == nameproperty).FirstOrDefault();
                        Newtonsoft.Json.Linq.JObject o3 = Newtonsoft.Json.Linq.JObject.Parse(property.Value.ToString());
                        // A match found just above is kept; otherwise the result depends on the
                        // deeper search.
                        retorno = retorno || GetPropertyChildren(o3, propertyName);
                    }

                }
                else
                {
                    // Here the name must match exactly, including case.
                    if (item.Name == propertyName)
                        retorno = true;
                }

                if (retorno)
                    return retorno;
            }
            return retorno;
        }

        public static string RemovePropertyJson(string json, string propertyName)
        {
            object o = Newtonsoft.Json.Linq.JObject.Parse(json);
            Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)o;
            // JObject.Property returns null when the name is absent at the top level, so the
            // property must exist there.
            jo.Property(propertyName).Remove();
            return o.ToString();
        }
    }
}
