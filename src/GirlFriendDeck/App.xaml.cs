namespace GirlFriendDeck
{
	using System.Windows.Threading;
	using System.IO;
	using System.Runtime;
	using System;
	using System.Windows;

	public partial class App : Application
	{
		public App()
		{
			// Profile data is kept beside the executable; the root must be set before
			// StartProfile, or profiling stays off.
			ProfileOptimization.SetProfileRoot(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath));
			ProfileOptimization.StartProfile("GirlFriendDeck.Profile");
		}

		// Application-level events, such as Startup, Exit, and DispatcherUnhandledException
		// can be handled in this file.
		private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			if (e.Exception != null)
            {
				// e.Handled is never set, so the exception still reaches the default handler after
				// logging.
				GFLogger.WriteErrorLog(e.Exception);
			}
		}
	}
}
