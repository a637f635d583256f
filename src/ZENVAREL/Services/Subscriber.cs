using System;
using System.Net.Mail;
using System.Runtime.Serialization;

namespace ZENVAREL.Services
{
	/// <summary>
	/// A subscriber definition which gets sent to the server to create a record
	/// </summary>
	[DataContract]
	public class Subscriber
	{
		/// <summary>
		/// The maximum name length
		/// </summary>
		public const int MaximumNameLength = 100;

		/// <summary>
		/// The maximum email length
		/// </summary>
		public const int MaximumEmailLength = 100;

		/// <summary>
		/// The email address
		/// </summary>
		[DataMember]
		public string EmailAddress { get; private set; }

		/// <summary>
		/// The first name
		/// </summary>
		[DataMember]
		public string FirstName { get; private set; } = string.Empty;

		/// <summary>
		/// The last name
		/// </summary>
		[DataMember]
		public string LastName { get; private set; } = string.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		private Subscriber()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="maEmail">The email address</param>
		/// <param name="strFirstName">The first name</param>
		/// <param name="strLastName">The last name</param>
		public Subscriber(MailAddress maEmail, string strFirstName, string strLastName)
		{
			// Validate the email address
			if (maEmail == null)
				throw new ArgumentNullException(nameof(maEmail));

			// The address text comes from the parsed MailAddress. More than 100 characters is
			// rejected here, not truncated.
			EmailAddress = maEmail.Address;
			if (EmailAddress.Length > MaximumEmailLength)
				throw new ArgumentOutOfRangeException(nameof(maEmail), "The e-mail address is too long");

			// Validate the names
			FirstName = strFirstName ?? string.Empty;
			// Null names become empty; names are optional but each is capped at 100 characters.
			LastName = strLastName ?? string.Empty;

			if (FirstName.Length > MaximumNameLength)
				throw new ArgumentOutOfRangeException(nameof(strFirstName), "The first name is too long");
			if (LastName.Length > MaximumNameLength)
				throw new ArgumentOutOfRangeException(nameof(strLastName), "The last name is too long");
		}

		/// <summary>
		/// Sanitizes the details of the subscriber for length and invalid pieces
		/// </summary>
		/// <returns>True if values can be sent, false if not</returns>
		public bool Sanitize()
		{
			// Constrain names
			FirstName = FirstName ?? string.Empty;
			// Deserialization skips constructors and initializers, so members missing from the
			// payload arrive null and are normalized here before the length checks.
			LastName = LastName ?? string.Empty;

			// Unlike the constructor, this truncates over-long values to their first 100
			// characters instead of rejecting them. Only a null or empty email makes the method
			// return false.
			if (FirstName.Length > MaximumNameLength)
				FirstName = FirstName.Substring(0, MaximumNameLength);
			if (LastName.Length > MaximumNameLength)
				LastName = LastName.Substring(0, MaximumNameLength);

			// Constrain e-mail
			if (EmailAddress != null && EmailAddress.Length > MaximumEmailLength)
				EmailAddress = EmailAddress.Substring(0, MaximumEmailLength);

			// Validate
			return !String.IsNullOrEmpty(EmailAddress);
		}
	}
}
