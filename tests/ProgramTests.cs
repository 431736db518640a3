/*
 * Tests the service in two ways: it runs under mono-service until killed, and the installer
 * exposes the expected account and name.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Xunit;

namespace ZalviVan.Tests
{
	public class ProgramTests
	{
		/// <summary>
		/// Polls about every 100 ms and fails the test if done() is still false after 200 sleeps,
		/// about 20 seconds.
		/// </summary>
		static void WaitFor( Func<bool> done )
		{
			for ( int i = 0; !done(); i++ )
			{
				Assert.True( i < 200 );
				Thread.Sleep( 100 );
			}
		}

		[Fact]
		public void RunsUnderMonoServiceUntilKilled()
		{
			string lockFile = Path.Combine( Path.GetTempPath(), "ZalviVan.Tests.lock" );
			// Clears any lock left by an earlier run, so the wait cannot pass early on a stale
			// PID.
			File.Delete( lockFile );
			Process service = Process.Start( "mono-service", "--no-daemon -l:" + lockFile + " \"" + typeof( Service1 ).Assembly.Location + "\"" );
			// Waits for the trailing newline, so a partly written PID is not read.
			WaitFor( () => File.Exists( lockFile ) && File.ReadAllText( lockFile ).EndsWith( "\n" ) );
			string pid = File.ReadAllText( lockFile ).Trim();
			// Waits until SigCgt, a hex mask, has bit 14 (signal 15, SIGTERM) set, so the kill is
			// caught and not fatal.
			WaitFor( () => ( Convert.ToInt64( File.ReadLines( "/proc/" + pid + "/status" ).First( l => l.StartsWith( "SigCgt:" ) ).Substring( 7 ).Trim(), 16 ) & 0x4000 ) != 0 );
			Process.Start( "kill", pid ).WaitForExit( 20000 );
			Assert.True( service.WaitForExit( 20000 ) );
			// The lock file must be gone after a clean exit.
			Assert.False( File.Exists( lockFile ) );
		}

		[Fact]
		public void InstallHelperFindsTheServiceInstallers()
		{
			Assert.True( typeof( ProjectInstaller ).GetCustomAttribute<RunInstallerAttribute>().RunInstaller );
			var installers = new ProjectInstaller().Installers;
			Assert.Equal( ServiceAccount.LocalSystem, installers.OfType<ServiceProcessInstaller>().Single().Account );
			Assert.Equal( new Service1().ServiceName, installers.OfType<ServiceInstaller>().Single().ServiceName );
			foreach ( string job in new[] { "-i", "-u" } )
			{
				var run = Process.Start( typeof( Service1 ).Assembly.Location, job );
				// Each switch must end the process within 20 seconds with exit code 1.
				Assert.True( run.WaitForExit( 20000 ) && run.ExitCode == 1 );
			}
		}
	}
}
