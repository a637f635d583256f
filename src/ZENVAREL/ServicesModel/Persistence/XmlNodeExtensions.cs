using System;
using System.Xml;

namespace ZENVAREL.ServicesModel.Persistence
{
	/// <summary>
	/// Defines extension methods for XmlNode
	/// </summary>
	public static class XmlNodeExtensions
	{
		/// <summary>
		/// Determines if the named node exists and returns it inner text as a boolean or 
		/// a default value if the node does not exist
		/// </summary>
		/// <param name="xnContainer">The container</param>
		/// <param name="strNodeName">The node name</param>
		/// <param name="bDefault">The default value if the node does not exist</param>
		public static bool ValueOrDefault(this XmlNode xnContainer, string strNodeName, bool bDefault)
		{
			// A null container gives the default, and the node name is an XPath relative to the
			// container. Only a missing node falls back; text other than true, false, 1 or 0
			// throws FormatException.
			XmlNode xnEntry = xnContainer?.SelectSingleNode(strNodeName);
			if (xnEntry != null)
				return XmlConvert.ToBoolean(xnEntry.InnerText);

			return bDefault;
		}

		/// <summary>
		/// Determines if the named node exists and returns it inner text as an integer or 
		/// a default value if the node does not exist
		/// </summary>
		/// <param name="xnContainer">The container</param>
		/// <param name="strNodeName">The node name</param>
		/// <param name="nDefault">The default value if the node does not exist</param>
		public static int ValueOrDefault(this XmlNode xnContainer, string strNodeName, int nDefault)
		{
			// A missing node gives the default, but non-numeric or out-of-range text throws rather
			// than falling back.
			XmlNode xnEntry = xnContainer?.SelectSingleNode(strNodeName);
			if (xnEntry != null)
				return XmlConvert.ToInt32(xnEntry.InnerText);

			return nDefault;
		}

		/// <summary>
		/// Determines if the named node exists and returns it inner text as an enumeration or 
		/// a default value if the node does not exist
		/// </summary>
		/// <param name="xnContainer">The container</param>
		/// <param name="strNodeName">The node name</param>
		/// <param name="Default">The default value if the node does not exist</param>
		public static T ValueOrDefault<T>(this XmlNode xnContainer, string strNodeName, T Default) where T : Enum
		{
			XmlNode xnEntry = xnContainer?.SelectSingleNode(strNodeName);
			if (xnEntry != null)
				try
				{
					// Parsing is case-sensitive and numeric strings parse too. An unknown name
					// raises ArgumentException, which is swallowed so that the default is
					// returned.
					return (T)Enum.Parse(typeof(T), xnEntry.InnerText);
				}
				catch (ArgumentException)
				{ }

			return Default;
		}

	}
}
