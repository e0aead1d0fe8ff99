using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace MelbeVio.ServiceBus.SQLLite.Domain.Helpers.Json
{
    public static class JsonUtil
    {
        /// <summary>
        /// Verifica se existe determinada propriedade dentro do Json
        /// </summary>
        /// <param name="json">Json</param>
        /// <param name="propertyName">nome da propriedade a ser verificada</param>
        /// <returns>Return True or False</returns>
        public static bool GetPropertyJson(string json, string propertyName)
        {
            // This raw substring test is case-sensitive and runs before parsing, so "Id" is not
            // found in text that only has "ID", even though the name match below ignores case.
            if (json.Contains(propertyName))
            {
                    // Throws when the text is not a JSON object, e.g. a top-level array.
                    JObject obj = JObject.Parse(json);
                    //verifica se existe a propriedade informada no Json
                    if (obj.Properties().Where(x => x.Name.ToUpper() == propertyName.ToUpper()).Any()) return true;
                    else return GetPropertyChildren(obj, propertyName);
            }
            else
                return false;
        }

        /// <summary>
        /// Verifica se existe determinada propriedade dentro do Json, e retorna o seu valor
        /// </summary>
        /// <param name="json">Json</param>
        /// <param name="propertyName">nome da propriedade a ser verificada</param>
        /// <returns>Return string json</returns>
        public static string GetPropertyJsonValue(string json, string propertyName)
        {
            string propertyValue = string.Empty;
            //verifica se existe a propriedade informada no Json
            if (json.Contains(propertyName))
            {
                    JObject obj = JObject.Parse(json);
                    //verifica se existe a propriedade informada no Json
                    if (obj.Properties().Where(x => x.Name.ToUpper() == propertyName.ToUpper()).Any())
                    {
                        // Objects and arrays come back as formatted JSON text, and scalars as
                        // plain text.
                        string propertyValueStr = obj.Properties().Where(x => x.Name.ToUpper() == propertyName.ToUpper()).FirstOrDefault().Value.ToString();
                        string propertyValueResult = propertyValueStr;
                        return propertyValueResult;
                    }
                    else return GetPropertyChildrenValue(obj, propertyName);
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Verifica se existe determinada propriedade dentro do Json, e pega seu valor
        /// </summary>
        /// <param name="obj">Object JSON</param>
        /// <param name="propertyName">Nome da propriedade a ser verificada</param>
        /// <returns>Return string</returns>
        private static string GetPropertyChildrenValue(JObject obj, string propertyName)
        {
            string propertyValue = string.Empty;
            // Returns the first non-empty value found, scanning properties in document order.
            foreach (JProperty item in obj.Properties())
            {
                //Verifica filhos
                if (item.Value.Type == JTokenType.Object && item.Value.HasValues)
                {
                    // Parses the nested object again from its text, so the search works on a copy.
                    JObject child = JObject.Parse(item.Value.ToString());
                    //verifica se existe a propriedade informada no Json
                    if (child.Properties().Where(x => x.Name.ToUpper() == propertyName.ToUpper()).Any())
                        propertyValue = child.Properties().Where(x => x.Name.ToUpper() == propertyName.ToUpper()).First().Value.ToString();

                    // Only the first object-typed grandchild is searched further, and only when
                    // no match was found just above.
                    if (String.IsNullOrEmpty(propertyValue) && child.Properties().Where(x => x.Value.Type == JTokenType.Object).Any())
                    {
                        string nameproperty = child.Properties().Where(x => x.Value.Type == JTokenType.Object).Select(x => x.Name).FirstOrDefault();
                        JProperty prop = child.Properties().Where(x => x.Value.Type == JTokenType.Object && x.Name == nameproperty).FirstOrDefault();
                        JObject prop2 = JObject.Parse(prop.Value.ToString());

                        propertyValue = GetPropertyChildrenValue(prop2, propertyName);

                    }

                }
                //verificar todos os filhos, para encontrar alguma propriedade q possua o nome pesquisado
                else if (item.Name == propertyName)
                    propertyValue = item.Value.ToString();

                if (!String.IsNullOrEmpty(propertyValue)) return propertyValue;
            }

            return propertyValue;
        }

        /// <summary>
        /// Verifica se possui determinada propriedade
        /// </summary>
        /// <param name="obj">Objeto JSON</param>
        /// <param name="propertyName">Propriedade a ser verificada</param>
        private static bool GetPropertyChildren(JObject obj, string propertyName)
        {
            bool isPropertyIsChildren = false;
            foreach (JProperty item in obj.Properties())
            {
                //Verifica filhos
                if (item.Value.Type == JTokenType.Object && item.Value.HasValues)
                {
                    JObject child = JObject.Parse(item.Value.ToString());
                    //verifica se existe a propriedade informada no Json
                    if (child.Properties().Where(x => x.Name.ToUpper() == propertyName.ToUpper()).Any()) isPropertyIsChildren = true;

                    if (!isPropertyIsChildren && child.Properties().Where(x => x.Value.Type == JTokenType.Object).Any())
                    {
                        string nameproperty = child.Properties().Where(x => x.Value.Type == JTokenType.Object).Select(x => x.Name).FirstOrDefault();
                        JProperty prop = child.Properties().Where(x => x.Value.Type == JTokenType.Object && x.Name == nameproperty).FirstOrDefault();
                        JObject prop2 = JObject.Parse(prop.Value.ToString());

                        // Searched only when this level has no match, so a hit here is kept.
                        isPropertyIsChildren = GetPropertyChildren(prop2, propertyName);

                    }

                }
                //verificar todos os filhos, para encontrar alguma propriedade q possua o nome pesquisado
                else if (item.Name == propertyName) isPropertyIsChildren = true;

                if (isPropertyIsChildren) return isPropertyIsChildren;
            }

            return isPropertyIsChildren;
        }
        
        /// <summary>
        /// Remove uma propriedade de um Json
        /// </summary>
        /// <param name="json">JSON</param>
        /// <param name="propertyName">Propriedade a ser removida</param>
        /// <returns></returns>
        public static string RemovePropertyJson(string json, string propertyName)
        {
            // Only top-level properties are removed; a missing name leaves the object as it is.
            JObject obj = JObject.Parse(json);
            obj.Property(propertyName)?.Remove();
            return obj.ToString();
        }

        /// <summary>
        /// Remove uma ou mais propriedades de um Json
        /// </summary>
        /// <param name="json">JSON</param>
        /// <param name="propertiesName">Nome da propriedade</param>
        /// <returns></returns>
        public static string RemovePropertyJson(string json, string[] propertiesName)
        {
            // Each pass takes the previous result as input; an empty array returns the input.
            foreach (string prop in propertiesName)
                json = RemovePropertyJson(json, prop);

            return json;
        }
    }
}
