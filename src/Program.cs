/*
 * Starts the tray application in a fixed order. It first sets up the host and the assembly
 * resolver. Then come the command-line modes that exit early: run-at-startup setup, the framework
 * check, and registration through AuthService. Next are the optional startup delays, logging, and
 * a named mutex that limits the application to one running instance. Last, the tray form's message
 * loop runs until the form closes. The session is stopped after the loop, and the mutex is kept
 * reachable to the end of Main.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using log4net;


static class Program {
	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	[STAThread]
	static void Main(String[] args) {
		AppHost.Initialize( ResourceStrings.GetString(-1386154917), ResourceStrings.GetString(-1386163250) );
		AssemblyResolver.RegisterResolver();

		OptionFlags commandLineArguments = new OptionFlags(args);
		if ( commandLineArguments.IsSetRunAtStartup() ) {
			SystemHelper.SetRunAtStartup( AppHost.GetInstance().GetProductName(), true );
			return;
		}
		// The framework check is skipped for the registration path, which exits further down
		// before any UI is shown.
		if ( !commandLineArguments.IsRegistration() &&
				 IsRequiredFrameworkMissing( AppHost.GetInstance().GetProductName() ) ) {
			return;
		}
		if ( commandLineArguments.IsStartedAtLogon() ) {
			Thread.Sleep( 15000 );
		}
		if ( commandLineArguments.IsShortDelay() ) {
			Thread.Sleep( 750 );
		}
		// Logging is configured only after the run-at-startup and framework-check exits, so those
		// paths write no log.
		LogConfig.ConfigureLogging( LogFilePaths.LogFilePath( AppHost.GetInstance() ) );
		var log = log4net.LogManager.GetLogger( ResourceStrings.GetString(-1386154935) );
		var copyrightYear = ResourceStrings.GetString(-1386154893);
		log.InfoFormat(CultureInfo.InvariantCulture, ResourceStrings.GetString(-1386154885),
		               SystemHelper.GetAppVersion(),
		               CultureInfo.CurrentCulture.Name,
		               copyrightYear,
		               Environment.Version,
		               Environment.OSVersion.VersionString,
		               Environment.ProcessorCount );
		if ( commandLineArguments.IsRegistration() ) {
			AuthService cmdLineShell = new AuthService( null, true );
			cmdLineShell.apz();
			return;
		}

		bool createdNew;
		// The first process creates and owns the named mutex. A later process gets createdNew
		// false, shows a message and exits.
		Mutex instanceMarker = new Mutex( true, ResourceStrings.GetString(-1386154586), out createdNew );
		if ( !createdNew ) {
			MessageBox.Show( ResourceStrings.GetString(-1386154539), ResourceStrings.GetString(-1386163250) );
			return;
		}

		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault( false );

		AppSession applicationState = new AppSession();
		// The tray form runs only if Start reports success, and Stop runs once Application.Run
		// returns.
		if ( applicationState.Start(commandLineArguments) ) {
			Application.Run( new TrayIconForm( applicationState ) );
			applicationState.Stop();
		}

		GC.KeepAlive( instanceMarker );

		log.InfoFormat( ResourceStrings.GetString(-1386154746), SystemHelper.GetAppVersion(), copyrightYear );
	}

	private static Boolean IsRequiredFrameworkMissing( String caption ) {
		// Runtimes above major version 2 pass. On older ones, the check fails with a message when
		// the type cannot be loaded, because GetType returns null instead of throwing.
		if ( Environment.Version.Major > 2 ) {
			return false;
		}
		if ( Type.GetType( ResourceStrings.GetString(-1386154693), false ) == null ) {
			MessageBox.Show( ResourceStrings.GetString(-1386154357), caption );
			return true;
		}
		return false;
	}

	private static Boolean IsBeforeExpiry() {
		DateTime currentDate = DateTime.Now;
		if ( currentDate.Year > 2009 || ( currentDate.Year == 2009 && currentDate.Month >= 10 ) ) {
			MessageBox.Show( ResourceStrings.GetString(-1386154382), ResourceStrings.GetString(-1386163250), MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
			return false;
		}
		return true;
	}
}
