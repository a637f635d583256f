#if SILVERLIGHT
using System.Windows;
#endif

namespace NLog
{

    /// <summary>
    /// Allows for controling inclusion of Mapped diagnostics context (MDC)
    /// and nested diagnostics context (NDC) into
    /// layouts where either <see cref="DependencyProperty"/> or
    /// <see cref="NLogConfigurationItemAttribute"/> are used.
    /// </summary>
    interface IIncludeContext
    {
        /// <summary>
        /// Gets or sets a value indicating whether to include Mapped Diagnostic Context (MDC)
        /// </summary>
        bool IncludeMdc { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include Nested Diagnostics Context (NDC)
        /// </summary>
        bool IncludeNdc { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include event-properties
        /// </summary>
        bool IncludeEventProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to render extra <see cref="LogEventInfo.Properties"/> not included in output
        /// </summary>
        bool IncludeAllProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include Scoped Properties (MLDC)
        /// </summary>
        bool IncludeScopeProperties { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include Mapped Logical Diagnostics Context (MLDC)
        /// </summary>
        bool IncludeMdlc { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include Nested Logical Diagnostics Context (NDLC)
        /// </summary>
        bool IncludeNdlc { get; set; }

    }
}
