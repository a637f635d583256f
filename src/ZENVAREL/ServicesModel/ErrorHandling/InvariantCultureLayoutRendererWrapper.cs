using NLog;
using NLog.Config;
using NLog.LayoutRenderers;
using NLog.LayoutRenderers.Wrappers;
using System.Globalization;
using System.Threading;

namespace ZENVAREL.ServicesModel.ErrorHandling
{
	/// <summary>
	/// Enforces the invariant culture on the wrapped log message
	/// </summary>
	[LayoutRenderer("InvariantCulture")]
	[ThreadAgnostic]
	public sealed class InvariantCultureLayoutRendererWrapper : WrapperLayoutRendererBase
	{
		/// <summary>
		/// Trasnform nothing
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		protected override string Transform(string text)
		{
			// This is an identity transform; the wrapper's only effect is the culture switch
			// around rendering in RenderInner.
			return text;
		}

		/// <summary>
		/// Render the text then enforce the invariant culture
		/// </summary>
		protected override string RenderInner(LogEventInfo logEvent)
		{
			// Save the culture state
			CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
			// Only CurrentUICulture changes, which governs localized resource text such as
			// exception messages. The finally restores the caller's culture even if rendering
			// throws.
			try
			{
				// Enforce the invariant culture
				Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;

				// Inherit
				return base.RenderInner(logEvent);
			}
			finally
			{
				// Restore the culture
				Thread.CurrentThread.CurrentUICulture = ci;
			}
		}

	}
}
