/*
 * Answers whether logging is enabled, optionally for a named scope.
 */
namespace ZENVAREL.Services;



public interface ILogLevelManager
{
    bool IsEnabled(string strScope = null);
}
