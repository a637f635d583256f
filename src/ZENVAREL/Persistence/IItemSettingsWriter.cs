namespace ZENVAREL.Persistence;

/// <summary>
/// Writes out the configuration settings of a project or of a user
/// </summary>
public interface IItemSettingsWriter
{
}
