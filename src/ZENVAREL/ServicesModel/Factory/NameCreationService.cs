using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Text.RegularExpressions;

namespace ZENVAREL.ServicesModel.Factory
{
	/// <summary>
	/// Implementation of the INameCreationService interface
	/// </summary>
	public class NameCreationService : INameCreationService
	{
		/// <summary>
		/// The Regular Expression used to validate names
		/// </summary>
		private readonly Regex m_reNameValidator;

		/// <summary>
		/// Constructor
		/// </summary>
		public NameCreationService() 
			: this(@"^[a-zA-Z][a-zA-Z0-9_]*$")
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strRegularExpression">The expression to use to valid names</param>
		public NameCreationService(string strRegularExpression)
		{
			m_reNameValidator = new Regex(strRegularExpression, RegexOptions.None);
		}

		/// <summary>
		/// Creates a name from a base name and the numbered names that already exist within a collection
		/// of names. If none of them exist, then the base name is suffixed with 1.
		/// </summary>
		/// <param name="ExistingNames">The existing names to check</param>
		/// <param name="strBaseName">The base name for the instance</param>
		public string CreateName(IEnumerable<string> ExistingNames, string strBaseName)
		{
			// Implementation
			int nLowestNumber = int.MaxValue;
			// The bounds start at opposite extremes so that the first parsed suffix sets both.
			// They are only read when bFound is true.
			int nHighestNumber = int.MinValue;
			// bFound stays false unless a parsable integer follows the base name, so for base Foo
			// the names Foo and FooBar1 are ignored.
			bool bFound = false;

			// Iterate the components
			foreach (string ex in ExistingNames)
			{
				// Examine for a suffix
				if (ex.StartsWith(strBaseName))
				{
					// Check the suffix
					if (int.TryParse(ex.Substring(strBaseName.Length), out int nSuffix))
					{
						// Update bounds
						nLowestNumber = Math.Min(nLowestNumber, nSuffix);
						nHighestNumber = Math.Max(nHighestNumber, nSuffix);
						// Afterwards the suffix below the lowest is used if the lowest is above 2,
						// otherwise highest + 1. Foo3,Foo5 give Foo2; Foo2 gives Foo3; Foo1,Foo4
						// give Foo5. Gaps between suffixes are never filled.
						bFound = true;
					}
				}
			}

			// Return name
			if (!bFound)
				return strBaseName + "1";

			// Return lowest - 1 or highest + 1
			int nUseSuffix = nLowestNumber > 2 ? nLowestNumber - 1 : nHighestNumber + 1;

			// Final
			return strBaseName + nUseSuffix.ToString();
		}

		/// <summary>
		/// Creates a name from a base name and the numbered names that already exist within a container.
		/// If none of them exist, then the base name is suffixed with 1.
		/// </summary>
		/// <param name="Container">The container to find existing types within</param>
		/// <param name="dataType">The data type</param>
		/// <returns>The created name based on the base type name</returns>
		/// <remarks>The Container is important to supply and have filled with components, or this function will fail</remarks>
		public string CreateName(IContainer Container, Type dataType)
		{
			// Get the data type name
			string strBaseName = dataType.Name;

			// Generate with the base name
			return CreateName(ContainerNames(Container, dataType), strBaseName);
		}

		/// <summary>
		/// Retrieves all possible container names
		/// </summary>
		/// <param name="Container">The container</param>
		/// <param name="dataType">The data type</param>
		private IEnumerable<string> ContainerNames(IContainer Container, Type dataType)
		{
			// Obtain all sites or exit if there are none
			if (Container != null)
				foreach (Component o in Container.Components)
				{
					// Compare the component is the right type and it is sited before
					// providing it to the caller (because we want to generate the name
					// based on the given object already)
					if ((o.GetType() == dataType) && (o.Site != null))
						yield return o.Site.Name;
				}
		}

		/// <summary>
		/// Verifies if the given name is valid within the settings of this service
		/// </summary>
		public bool IsValidName(string strName)
		{
			// Only the pattern decides validity, and a null name makes Regex.IsMatch throw
			// ArgumentNullException.
			return m_reNameValidator.IsMatch(strName);
		}

		/// <summary>
		/// Validates the given name
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The name is not valid</exception>
		public void ValidateName(string strName)
		{
			// Is it valid
			if (!IsValidName(strName))
				throw new ArgumentOutOfRangeException("Invalid name");
		}
	}
}
