using System.Globalization;

namespace System.Web.Http
{
	/// <summary>
	/// Creates the exceptions thrown by the multipart stream providers
	/// </summary>
	internal static class Error
	{
		internal static ArgumentNullException ArgumentNull(string parameterName)
		{
			return new ArgumentNullException(parameterName);
		}

		internal static InvalidOperationException InvalidOperation(string messageFormat, params object[] messageArgs)
		{
			return new InvalidOperationException(String.Format(CultureInfo.CurrentCulture, messageFormat, messageArgs));
		}
	}
}
