using System;

namespace ZENVAREL.Documentation
{
	public class DocProviderException : Exception
	{
		public string Context { get; }
		public string Id { get; }

		/// <summary>
		/// The first argument is stored as Context even though its parameter is named strContent.
		/// </summary>
		public DocProviderException( string strContent, string strId )
		  : base( $@"No help found for {strContent}/{strId}" )
		{
			Context = strContent;
			Id = strId;
		}
	}
}
