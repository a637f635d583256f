namespace System.Net.Http
{
	/// <summary>
	/// Helpers for header tokens
	/// </summary>
	internal static class FormattingUtilities
	{
		/// <summary>
		/// Removes one pair of surrounding quotes from a token, if present.
		/// </summary>
		internal static string UnquoteToken(string token)
		{
			if (String.IsNullOrWhiteSpace(token))
			{
				return token;
			}

			if (token.StartsWith("\"", StringComparison.Ordinal) && token.EndsWith("\"", StringComparison.Ordinal) && token.Length > 1)
			{
				return token.Substring(1, token.Length - 2);
			}

			return token;
		}
	}
}
