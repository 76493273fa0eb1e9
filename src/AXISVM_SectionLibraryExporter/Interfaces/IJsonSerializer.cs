/*
 * Converts any object to its serialized text form.
 */
namespace AXISVM_SectionLibraryExporter.Interfaces;

public interface IJsonSerializer
{
    string Serialize<T>(T obj);
}
