/*
 * Serializes any object to indented JSON with camelCase property names and enums written as their
 * names. One settings object is built per instance and reused for every call.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using AXISVM_SectionLibraryExporter.Interfaces;

namespace AXISVM_SectionLibraryExporter.Services;

public class NewtonsoftJsonSerializer : IJsonSerializer
{
    private readonly JsonSerializerSettings _settings;

    public NewtonsoftJsonSerializer()
    {
        _settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented, // Equivalent to WriteIndented = true
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            Converters = { new StringEnumConverter() }, // Equivalent to JsonStringEnumConverter()
        };
    }

    public string Serialize<T>(T obj) => JsonConvert.SerializeObject(obj, _settings);
}
