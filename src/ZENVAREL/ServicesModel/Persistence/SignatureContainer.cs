using ZENVAREL.Services;
using System;
using System.Security.Cryptography.X509Certificates;

namespace ZENVAREL.ServicesModel.Persistence
{
	/// <summary>
	/// Container for a signature
	/// </summary>
	public class SignatureContainer : ISignature
	{
		/// <summary>
		/// The certificate
		/// </summary>
		private readonly X509Certificate m_Certificate;

		/// <summary>
		/// The associated certificate of the container
		/// </summary>
		public X509Certificate Certificate => m_Certificate;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Certificate">The certificate for this container</param>
		public SignatureContainer(X509Certificate Certificate)
		{
			// A container always holds a certificate. It keeps the caller's instance and never
			// disposes it, so ownership stays with the caller.
			if (Certificate == null)
				throw new ArgumentNullException(nameof(Certificate));

			m_Certificate = Certificate;
		}
	}
}
