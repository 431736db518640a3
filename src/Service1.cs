/*
 * Service with no overridden start or stop handlers, named as the installer registers it.
 */
using System.ServiceProcess;

namespace ZalviVan
{
	public class Service1 : ServiceBase
	{
		public Service1()
		{
			ServiceName = "ZalviVan";
		}
	}
}
