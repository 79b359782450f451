namespace WelviTro.Tests.Host
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Runs one test method in a process started from the program folder (bin/), so that
    /// Application.StartupPath is that folder, as it is for the programs: the scoring formula
    /// plug-ins and templates are found beside it. Arguments: test assembly, class, method.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main( string[] args )
        {
            Type t = Assembly.LoadFrom( args[0] ).GetType( args[1], true );
            object o = Activator.CreateInstance( t );
            try
            {
                t.GetMethod( args[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ).Invoke( o, null );
                return 0;
            }
            catch ( TargetInvocationException e )
            {
                Console.Error.WriteLine( e.InnerException );
                return 1;
            }
            finally
            {
                ( o as IDisposable )?.Dispose();
            }
        }
    }
}
