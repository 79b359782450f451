namespace WelviTro.FsFsdb.Properties {

    /// <summary>
    /// The images of the main window, from Resources.resx.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("WelviTro.FsFsdb.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap torledex_logo {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("torledex_logo")));
            }
        }

        internal static global::System.Drawing.Bitmap norbetra_logo {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("norbetra_logo")));
            }
        }
    }
}
