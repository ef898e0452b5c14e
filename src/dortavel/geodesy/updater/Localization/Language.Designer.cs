namespace dortavel.geodesy.updater.Localization {
    /// <summary>
    ///   Une classe de ressource fortement typées destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("dortavel.geodesy.updater.Localization.Language", typeof(Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Impossible de mettre à jour le programme. Vérifiez que le serveur est connecté.
        /// </summary>
        internal static string errConnection {
            get {
                return ResourceManager.GetString("errConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une erreur est survenue lors du téléchargement de la mise à jour.
        /// </summary>
        internal static string errDownload {
            get {
                return ResourceManager.GetString("errDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La mise à jour est téléchargée mais son installation n&apos;a pas pu débuter. Relancez le programme de mise à jour depuis le menu d&apos;aide.
        /// </summary>
        internal static string errInstall {
            get {
                return ResourceManager.GetString("errInstall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Recherche de mise à jour...
        /// </summary>
        internal static string msgConnection {
            get {
                return ResourceManager.GetString("msgConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Téléchargement de la mise à jour...
        /// </summary>
        internal static string msgDownload {
            get {
                return ResourceManager.GetString("msgDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à ATTENTION : Si par la suite vous utilisez un programme dortavel de versions plus anciennes, vous perdriez les informations suivantes : Coordonnées avec champs supplémentaires, Coordonnées avec métadonnées, Fichiers EURO­COM4, Modèle de coordonnées couvrant la Suisse. Malgré des modifications apportées aux formats des fichiers d&apos;échange, les anciens programmes lisent les nouveaux fichiers d&apos;échange. Les fonctions nommées ci-dessus ne seraient cependant pas exécutées, et ces fichiers n&apos;étan [Rest of string was truncated]&quot;;.
        /// </summary>
        internal static string msgNeedToClose {
            get {
                return ResourceManager.GetString("msgNeedToClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aucune mise à jour disponible.
        /// </summary>
        internal static string msgNoUpdate {
            get {
                return ResourceManager.GetString("msgNoUpdate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Une mise à jour est disponible pour le programme {PROGRAM}&apos;{VERSION}' du {DATE}.
        /// </summary>
        internal static string msgUpdateAvailable {
            get {
                return ResourceManager.GetString("msgUpdateAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liste des modifications :.
        /// </summary>
        internal static string msgUpdateNews {
            get {
                return ResourceManager.GetString("msgUpdateNews", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Voulez-vous télécharger cette mise à jour ?.
        /// </summary>
        internal static string msgUpdateNow {
            get {
                return ResourceManager.GetString("msgUpdateNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Programme de mise à jour - Dortavel - Géodésie .
        /// </summary>
        internal static string title {
            get {
                return ResourceManager.GetString("title", resourceCulture);
            }
        }
    }
}
