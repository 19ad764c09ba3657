// Stand-in for the game library's JSON wrapper (PlazSharp.Serialization.JSON): real serialization on Newtonsoft.Json; a stand-in, not the real library.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace PlazSharp.Serialization
{
    /// <summary>
    /// Saves and loads game objects as JSON. Type names are written where the declared type is abstract,
    /// an interface or a base class, so objects come back with the same classes.
    /// </summary>
    public static class JSON
    {
        /// <summary>The one set of settings every save, load and deep copy of game objects uses.</summary>
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ContractResolver = new GameContractResolver(),
        };

        public static string Serialize(object value, bool indented)
        {
            return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None, Settings);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        /// <summary>The object as a JSON tree (indentation only matters once the tree is written out).</summary>
        public static JObject SerializeToJObject(object value, bool indented)
        {
            return JObject.FromObject(value, JsonSerializer.Create(Settings));
        }

        /// <summary>
        /// Keeps the game's own types as JSON objects even when a type converter that converts to text is
        /// registered for them (the editor registers such converters for its property grid), so the file
        /// format does not depend on what the editor has registered.
        /// </summary>
        private sealed class GameContractResolver : DefaultContractResolver
        {
            protected override JsonContract CreateContract(Type objectType)
            {
                JsonContract contract = base.CreateContract(objectType);
                Type type = Nullable.GetUnderlyingType(objectType) ?? objectType;
                if (contract is JsonStringContract && type.Assembly == typeof(JSON).Assembly)
                {
                    return CreateObjectContract(objectType);
                }
                return contract;
            }
        }
    }
}
