namespace PrinoRel.LauncherResources.Properties {
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LauncherResourcesDemo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string en_ShortName {
            get {
                return ResourceManager.GetString("en_ShortName", resourceCulture);
            }
        }
        
        internal static string fr_ShortName {
            get {
                return ResourceManager.GetString("fr_ShortName", resourceCulture);
            }
        }
        
        internal static string de_ShortName {
            get {
                return ResourceManager.GetString("de_ShortName", resourceCulture);
            }
        }
        
        internal static string en_FullName {
            get {
                return ResourceManager.GetString("en_FullName", resourceCulture);
            }
        }
        
        internal static string fr_FullName {
            get {
                return ResourceManager.GetString("fr_FullName", resourceCulture);
            }
        }
        
        internal static string de_FullName {
            get {
                return ResourceManager.GetString("de_FullName", resourceCulture);
            }
        }
        
        internal static string Default_ShortName {
            get {
                return ResourceManager.GetString("Default_ShortName", resourceCulture);
            }
        }
        
        internal static string Default_FullName {
            get {
                return ResourceManager.GetString("Default_FullName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_132x132_Disabled {
            get {
                object obj = ResourceManager.GetObject("Launcher_132x132_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_132x132_Enabled {
            get {
                object obj = ResourceManager.GetObject("Launcher_132x132_Enabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_132x132_Focused {
            get {
                object obj = ResourceManager.GetObject("Launcher_132x132_Focused", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_132x132_Pressed {
            get {
                object obj = ResourceManager.GetObject("Launcher_132x132_Pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_182x184_Disabled {
            get {
                object obj = ResourceManager.GetObject("Launcher_182x184_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_182x184_Enabled {
            get {
                object obj = ResourceManager.GetObject("Launcher_182x184_Enabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_182x184_Focused {
            get {
                object obj = ResourceManager.GetObject("Launcher_182x184_Focused", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_182x184_Pressed {
            get {
                object obj = ResourceManager.GetObject("Launcher_182x184_Pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_66x66_Disabled {
            get {
                object obj = ResourceManager.GetObject("Launcher_66x66_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_66x66_Enabled {
            get {
                object obj = ResourceManager.GetObject("Launcher_66x66_Enabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_66x66_Focused {
            get {
                object obj = ResourceManager.GetObject("Launcher_66x66_Focused", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_66x66_Pressed {
            get {
                object obj = ResourceManager.GetObject("Launcher_66x66_Pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_91x92_Disabled {
            get {
                object obj = ResourceManager.GetObject("Launcher_91x92_Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_91x92_Enabled {
            get {
                object obj = ResourceManager.GetObject("Launcher_91x92_Enabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_91x92_Focused {
            get {
                object obj = ResourceManager.GetObject("Launcher_91x92_Focused", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Launcher_91x92_Pressed {
            get {
                object obj = ResourceManager.GetObject("Launcher_91x92_Pressed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
