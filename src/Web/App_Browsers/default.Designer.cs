namespace Valbeto.Evolution.Web.App_Browsers {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.2.0.0")]
    internal sealed partial class @default : global::System.Configuration.ApplicationSettingsBase {
        
        private static @default defaultInstance = ((@default)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new @default())));
        
        public static @default Default {
            get {
                return defaultInstance;
            }
        }
    }
}
