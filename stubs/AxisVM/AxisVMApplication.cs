// Stand-in for AxisVM's COM API (namespace AxisVM): the application, fed by a catalog file instead of a running AxisVM.
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AxisVM;

public interface IAxisVMApplication
{
    ELongBoolean Loaded { get; }
    ELongBoolean Visible { get; set; }
    AxisVMModels Models { get; }
    AxisVMCatalog Catalog { get; }
    void Quit();
}

public interface IAxisVMSettings
{
    ELanguage ProgramLanguage { get; set; }
}

public class AxisVMSettings : IAxisVMSettings
{
    public ELanguage ProgramLanguage { get; set; } = ELanguage.LANGUAGE_ENGLISH;
}

public class AxisVMModel(IAxisVMSettings settings)
{
    public IAxisVMSettings Settings { get; } = settings;
}

public class AxisVMModels(params AxisVMModel[] models)
{
    public AxisVMModel this[int index] => models[index - 1];
}

public class AxisVMApplicationClass : IAxisVMApplication
{
    public ELongBoolean Loaded { get; private set; }
    public ELongBoolean Visible { get; set; } = ELongBoolean.B_TRUE;
    public AxisVMModels Models { get; }
    public AxisVMCatalog Catalog { get; }

    /// <summary>
    /// Reads the catalog named by AXISVM_CATALOG, else catalog.json beside this assembly.
    /// Throws COMException when it can't be read, as COM does when AxisVM is not installed.
    /// </summary>
    public AxisVMApplicationClass()
    {
        var path = Environment.GetEnvironmentVariable("AXISVM_CATALOG")
            ?? Path.Combine(Path.GetDirectoryName(typeof(AxisVMApplicationClass).Assembly.Location)!, "catalog.json");
        var settings = new AxisVMSettings();
        try
        {
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, Converters = { new JsonStringEnumConverter() } };
            var file = JsonSerializer.Deserialize<CatalogFile>(File.ReadAllText(path), options)!;
            Catalog = new AxisVMCatalog(file.Tables, settings);
        }
        catch (Exception ex)
        {
            throw new COMException($"AxisVM could not be started: catalog '{path}' can't be read", ex);
        }
        Models = new AxisVMModels(new AxisVMModel(settings));
        Loaded = ELongBoolean.B_TRUE;
    }

    /// <summary>
    /// In this stub Quit only clears Loaded, unlike AxisVM, where Quit closes the program.
    /// </summary>
    public void Quit() => Loaded = ELongBoolean.B_FALSE;
}
