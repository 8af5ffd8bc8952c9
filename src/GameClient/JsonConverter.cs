using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

namespace GameClient
{
    public static class JsonConverter
    {
        /// <summary>
        /// Reads a flat JSON object; numbers and booleans come back as their text. On bad JSON,
        /// or JSON that is not a flat object, returns false and leaves dic unchanged.
        /// </summary>
        public static bool ParseJson(byte[] data, ref Dictionary<string, string> dic)
        {
            try
            {
                Dictionary<string, string> result = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'));
                if (result == null)
                {
                    return false;
                }
                dic = result;
                return true;
            }
            catch (JsonException e)
            {
                Debug.LogWarning("JsonConverter: " + e.Message);
                return false;
            }
        }
    }
}
