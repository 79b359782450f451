/*
 * Exposes the competition database's application settings through one shared, synchronized
 * instance.
 */
namespace WelviTro.FsFsdb.Properties
{
    /// <summary>
    /// The settings of the competition database. GaltaVoParticipantRequiredAttributes names the
    /// participant fields kept as attributes of FsParticipant; any other field goes to
    /// FsCustomAttribute.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access through Default is synchronized across
        /// threads; every caller shares this one object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Application-scoped, so there is no setter and the value is not saved at run time. The
        /// default is an XML-serialized string list, used when the configuration gives no value.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>id</string>\r\n  <string>name</string>\r\n  <string>birthday</string>\r\n  <string>glider</string>\r\n  <string>glider_main_colors</string>\r\n  <string>fai_licence</string>\r\n  <string>female</string>\r\n  <string>nat_code_ioc</string>\r\n  <string>nat_code_3166_a3</string>\r\n  <string>sponsor</string>\r\n  <string>CIVLID</string>\r\n</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection GaltaVoParticipantRequiredAttributes
        {
            get
            {
                // The indexer returns the stored value, cast to the collection type.
                return ((global::System.Collections.Specialized.StringCollection)(this["GaltaVoParticipantRequiredAttributes"]));
            }
        }
    }
}
