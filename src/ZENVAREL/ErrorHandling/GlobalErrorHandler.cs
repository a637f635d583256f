using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZENVAREL.ErrorHandling
{
	/// <summary>
	/// Receives the exceptions that nothing else handled and passes them to the reporters
	/// </summary>
	public static class GlobalErrorHandler
	{
		/// <summary>
		/// The reporters of unexpected errors
		/// </summary>
		private static readonly List<BugReportUIBinder> s_BugReporters = new List<BugReportUIBinder>();

		/// <summary>
		/// The reporter of errors that the user can act upon
		/// </summary>
		private static UserErrorUIBinder s_UserErrorReporter;

		/// <summary>
		/// Hooks the unhandled exceptions of the application domain and, optionally, of the Windows Forms threads
		/// </summary>
		/// <param name="bWindowsForms">True to also catch the exceptions of the Windows Forms message loops</param>
		public static void Initialize(bool bWindowsForms)
		{
			AppDomain.CurrentDomain.UnhandledException += (sender, e) => HandleException(e.ExceptionObject as Exception);

			if (bWindowsForms)
			{
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
				Application.ThreadException += (sender, e) => HandleException(e.Exception);
			}
		}

		/// <summary>
		/// Adds a reporter of unexpected errors
		/// </summary>
		public static void AddBugReporter(BugReportUIBinder Reporter)
		{
			if (Reporter == null)
				throw new ArgumentNullException(nameof(Reporter));

			lock (s_BugReporters)
				s_BugReporters.Add(Reporter);
		}

		/// <summary>
		/// Sets the reporter of the errors that derive from ApplicationException
		/// </summary>
		public static void SetUserErrorReporter(UserErrorUIBinder Reporter)
		{
			s_UserErrorReporter = Reporter;
		}

		/// <summary>
		/// Passes a user error to the user error reporter and any other error to every bug reporter
		/// </summary>
		internal static void HandleException(Exception ex)
		{
			if (ex == null)
				return;

			UserErrorUIBinder UserReporter = s_UserErrorReporter;
			if ((ex is ApplicationException) && (UserReporter != null))
			{
				UserReporter.Report(ex);
				return;
			}

			BugReportUIBinder[] Reporters;
			lock (s_BugReporters)
				Reporters = s_BugReporters.ToArray();

			foreach (BugReportUIBinder Reporter in Reporters)
				Reporter.Report(new ErrorReportDetails { Error = ex });
		}
	}
}
