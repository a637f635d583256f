using System.Windows.Forms;
using Microsoft.Win32;

namespace ZENVAREL.Persistence
{
    /// <summary>
    /// Well-known places where the application keeps its data
    /// </summary>
    public static class KnownLocations
    {
        /// <summary>
        /// Opens the application's writable key under HKEY_CURRENT_USER, creating it when missing
        /// </summary>
        /// <param name="bVersionSpecific">True to use a key of the running product version</param>
        /// <returns>Software\Company\Product, with \Version added when asked</returns>
        public static RegistryKey UserAppDataRegistry(bool bVersionSpecific)
        {
            string strKey = $@"Software\{Application.CompanyName}\{Application.ProductName}";
            if (bVersionSpecific)
                strKey += @"\" + Application.ProductVersion;

            return Registry.CurrentUser.CreateSubKey(strKey);
        }
    }
}
