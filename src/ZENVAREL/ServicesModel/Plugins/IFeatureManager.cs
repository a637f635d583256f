/*
 * Reports whether a feature, identified by name, is available.
 */
namespace ZENVAREL.ServicesModel.Plugins;

public interface IFeatureManager
{
    bool Available(string strFeature);
}
