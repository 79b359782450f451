namespace WelviTro.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// Runs a public test method of the given class in WelviTro.Tests.Host, a process started from
    /// the program folder.
    /// </summary>
    static class ProgramFolder
    {
        public static void Run( Type test_class, string method )
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            ProcessStartInfo psi = new ProcessStartInfo( "mono", string.Format( "\"{0}\" \"{1}\" {2} {3}",
                Path.Combine( bin, "WelviTro.Tests.Host.exe" ), Path.Combine( bin, "WelviTro.Tests.dll" ), test_class.FullName, method ) );
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            psi.RedirectStandardOutput = true;
            using ( Process p = Process.Start( psi ) )
            {
                var err = p.StandardError.ReadToEndAsync();
                var output = p.StandardOutput.ReadToEndAsync();
                // A dialog that nobody answers would wait for ever.
                if ( !p.WaitForExit( 180000 ) )
                {
                    p.Kill();
                    Assert.Fail( method + ": did not end within 3 minutes" );
                }
                Assert.True( p.ExitCode == 0, method + ": " + err.Result );
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs that the code under test opens, as a user would.
    /// </summary>
    static class Dialogs
    {
        /// <summary>
        /// While the returned timer runs, each modal dialog that shows is handed to answer, whose
        /// result closes it.
        /// </summary>
        public static Timer Answer( Func<Form, DialogResult> answer )
        {
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                foreach ( Form f in Application.OpenForms.Cast<Form>().Where( f => f.Modal && f.Visible && f.GetType().Name != "ProgressBar" ).ToArray() )
                {
                    f.DialogResult = answer( f );
                }
            };
            t.Start();
            return t;
        }

        /// <summary>
        /// Clicks the dialog's OK button (so that its checks run), or answers a message box with
        /// OK or Yes.
        /// </summary>
        public static DialogResult Ok( Form f )
        {
            Control[] ok = f.Controls.Find( "ctr_ok", true );
            if ( ok.Length == 0 ) return Text( f ).Contains( "Yes" ) ? DialogResult.Yes : DialogResult.OK;
            ( (Button)ok[0] ).PerformClick();
            return f.DialogResult;
        }

        /// <summary>
        /// The title and message of a message box (Mono keeps the message in a field).
        /// </summary>
        public static string Text( Form f )
        {
            var field = f.GetType().GetField( "msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance );
            var buttons = f.Controls.OfType<Button>().Select( b => b.Text );
            return f.Text + ": " + ( field != null ? field.GetValue( f ) : "" ) + " [" + string.Join( ",", buttons.ToArray() ) + "]";
        }

        /// <summary>
        /// Answers a file dialog with the given path.
        /// </summary>
        public static DialogResult File( Form f, string path )
        {
            All( f ).OfType<ComboBox>().First( c => c.DropDownStyle == ComboBoxStyle.DropDown ).Text = path;
            All( f ).OfType<Button>().First( b => b.Text == "Save" || b.Text == "Open" ).PerformClick();
            return f.DialogResult;
        }

        static IEnumerable<Control> All( Control c )
        {
            foreach ( Control x in c.Controls )
            {
                yield return x;
                foreach ( Control y in All( x ) ) yield return y;
            }
        }

        public static T Find<T>( Control parent, string name ) where T : Control
        {
            return (T)parent.Controls.Find( name, true ).Single();
        }
    }
}
