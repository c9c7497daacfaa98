namespace JalnoTro {
    /// <summary>
    ///   Trida pro vyhledavani lokalizovanych retezcu pod zadany klic prostrednictvi tridy s urcitym typem.
    /// </summary>
    // Trida byla vygenerovana automaticky ze souboru ModelResources.resx nastrojem StronglyTypedResourceBuilder
    // ze souboru zdroju v modelu lze vytvorit GUI nastrojem jako je ResGen
    // nebo VisualStudio.
    // Chcete-li pridat nebo odebrat element, upravte soubor .ResX a spustte ResGen nanovo
    // s predvolbou /str jazyka nebo restartujte VisualStudio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ModelResources {
        
        /// <summary>
        /// Created on first use and then reused; not locked, so two threads may each build one,
        /// which only costs an extra instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null means lookups use the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ModelResources() {
        }
        
        /// <summary>
        ///   Vrati ve vyrovnavaci pameti ulozenou instanci tridy ResourceManager pouzivanou touto tridou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Builds the manager once from the resources embedded in this assembly.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name has to match the namespace and file name of the embedded
                    // .resx, otherwise every lookup finds nothing.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalnoTro.ModelResources", typeof(ModelResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Prepise vlastnost CurrentUICulture aktualniho vlakna pro vsechny
        ///   vyhledavani zdroju pomoci teto tridy silneho typu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Affects every later lookup in the process; Localization.LocalizeToMIVEZO sets it.
                resourceCulture = value;
            }
        }

		public static string TeamDisplayName
		{
			get
			{
				// Uses resourceCulture when set, otherwise the thread UI culture; returns null
				// when the key is missing.
				return ResourceManager.GetString("TeamDisplayName", resourceCulture);
			}
		}
	}
}
