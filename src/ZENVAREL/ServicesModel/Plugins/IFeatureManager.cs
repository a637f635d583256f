using System;

namespace ZENVAREL.ServicesModel.Plugins;

public interface IFeatureManager
{
    /// <summary>
    /// Features are looked up by name.
    /// </summary>
    Boolean Available(String strFeature);
}
