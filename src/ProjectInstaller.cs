/*
 * Lets installer tools register the service to run as LocalSystem under the name "ZalviVan".
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ZalviVan
{
	[RunInstaller( true )]
	public class ProjectInstaller : Installer
	{
		public ProjectInstaller()
		{
			Installers.Add( new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem } );
			// Must equal the ServiceName set in Service1; a test compares them.
			Installers.Add( new ServiceInstaller { ServiceName = "ZalviVan" } );
		}
	}
}
