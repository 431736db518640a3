using System;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

// Usage: ZalviVan -install|-uninstall
// When run with no arguments, runs as a service.

namespace ZalviVan
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main( string[] args )
        {
			// With no arguments, the Service Control Manager is assumed to be the caller.
			if ( args.Length == 0 )
			{
				// Runs the actual service.
				ServiceBase.Run( new Service1() ); // with no arguments, assume we're being run by SCM. Start the service.
			}

			else if ( args.Length > 0 )
			{
				// Installs or uninstalls the service.
				SelfServiceInstaller ssiObj = new SelfServiceInstaller();
				// The switch is case-insensitive, so "-install" and "-Install" both match; any
				// other first argument falls through and the process exits without doing anything.
				switch( args[0].ToUpper() )
				{
					case "I":
					case "-I":
					case "-INSTALL":
						Environment.ExitCode = ssiObj.InstallMe() ? 0 : 1;
					   break;
					case "U":
					case "-U":
					case "-UNINSTALL":
						Environment.ExitCode = ssiObj.UnInstallMe() ? 0 : 1;
					   break;
				} // end switch
			} // end else if
        } // end main
    } // end class



	public  class SelfServiceInstaller
	{
		readonly string exePath = Assembly.GetExecutingAssembly().Location;

		public bool InstallMe()
		{
			// Any installer failure is shown, and Main exits with 1.
			try
			{
				String[] commandLineOptions ={ exePath };
				ManagedInstallerClass.InstallHelper( commandLineOptions );
				return true;
			}
			catch ( Exception e )
			{
				Console.Error.WriteLine( e.Message );
				return false;
			}
		}

		public bool UnInstallMe()
		{
			try
			{
				// The "/u" switch makes InstallHelper run the uninstall path for the installers in
				// this same executable.
				String[] commandLineOptions ={ "/u", exePath };
				ManagedInstallerClass.InstallHelper( commandLineOptions );
				return true;
			}
			catch ( Exception e )
			{
				Console.Error.WriteLine( e.Message );
				return false;
			}
		}
	}

}
