namespace gTools.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("gTools.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static System.Drawing.Bitmap HR2 => GetBitmap("HR2");
        internal static System.Drawing.Bitmap HR21 => GetBitmap("HR21");
        internal static System.Drawing.Bitmap HR22 => GetBitmap("HR22");
        internal static System.Drawing.Bitmap HR23 => GetBitmap("HR23");
        internal static System.Drawing.Bitmap HR24 => GetBitmap("HR24");
        internal static System.Drawing.Bitmap HR25 => GetBitmap("HR25");
        internal static System.Drawing.Bitmap HR2_Not_Found => GetBitmap("HR2_Not_Found");
        internal static System.Drawing.Bitmap HR2_Searching => GetBitmap("HR2_Searching");
        
        private static System.Drawing.Bitmap GetBitmap(string name) {
            return ((System.Drawing.Bitmap)(ResourceManager.GetObject(name, resourceCulture)));
        }
    }
}
