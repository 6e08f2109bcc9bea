/*
 * Typed access to the application's settings: one shared Default instance exposes a single
 * application-scoped web-service address, read from the configuration file or, when that has no
 * entry, from the default given in the attribute.
 */
namespace HotFixCommonWorkSpace.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that concurrent reads through Default are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/ALServices/TorveRiaWS.asmx")]
        public string HotFixCommon_TorveRiaWS_InfrastructureService {
            get {
                // The indexer key must match the property name exactly, or the lookup fails.
                return ((string)(this["HotFixCommon_TorveRiaWS_InfrastructureService"]));
            }
        }
    }
}
