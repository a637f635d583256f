/*
 * Signals a help lookup that found no usable URI, keeping the context and id so callers can tell
 * which entry failed.
 */
using System;

namespace ZENVAREL.Documentation
{
	public class DocProviderException : Exception
	{
		public string Context { get; }
		public string Id { get; }

		public DocProviderException( string strContext, string strId )
		  : base( $@"No help found for {strContext}/{strId}" )
		{
			Context = strContext;
			Id = strId;
		}
	}
}
