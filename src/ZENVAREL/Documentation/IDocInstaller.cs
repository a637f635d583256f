namespace ZENVAREL.Documentation;

/// <summary>
/// A plug-in that adds its documentation to the provider
/// </summary>
public interface IDocInstaller
{
    void RegisterDocumentation(IDocProvider DocumentationProvider);
}
