using System;
using System.Threading;
using System.Windows.Forms;

namespace ZENVAREL.ErrorHandling
{
	/// <summary>
	/// Shows a bug report form, on the UI thread, for each unexpected error
	/// </summary>
	public class BugReportUIBinder
	{
		/// <summary>
		/// Creates the form that reports an error
		/// </summary>
		private readonly Func<ErrorReportDetails, Form> m_fnCreateForm;

		/// <summary>
		/// The UI thread and its synchronization context, once known
		/// </summary>
		private Thread m_UIThread;
		private SynchronizationContext m_UIContext;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fnCreateForm">Creates the form that reports an error</param>
		public BugReportUIBinder(Func<ErrorReportDetails, Form> fnCreateForm)
		{
			m_fnCreateForm = fnCreateForm ?? throw new ArgumentNullException(nameof(fnCreateForm));
		}

		/// <summary>
		/// Remembers the calling thread as the UI thread, so that errors raised on other threads are
		/// reported on it. Call it once the first form exists.
		/// </summary>
		public void InitializeCrossThreadingSupport()
		{
			m_UIThread = Thread.CurrentThread;
			m_UIContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
		}

		/// <summary>
		/// Shows the report form modally on the UI thread
		/// </summary>
		public virtual void Report(ErrorReportDetails Details)
		{
			if ((m_UIContext == null) || (Thread.CurrentThread == m_UIThread))
				ShowReport(Details);
			else
				m_UIContext.Send(state => ShowReport(Details), null);
		}

		private void ShowReport(ErrorReportDetails Details)
		{
			using (Form frmReport = m_fnCreateForm(Details))
				frmReport.ShowDialog();
		}
	}
}
