namespace dortavel.geodesy.geosuite {
    /// <summary>
    /// Enumerates the icons that can be displayed on the memory box.
    /// </summary>
    public enum MemoryBoxIcon {
        /// <summary>
        /// No icon is displayed.
        /// </summary>        
        None,
        /// <summary>
        /// The icon representing information is displayed.
        /// <br></br> Use this icon when you want to notify something new to the user.
        /// </summary>        
        Information,
        /// <summary>
        /// The icon representing an exclamation is displayed.
        /// <br></br>Use this icon when you want to warn the user about an unreversable command, or an
        /// anormal behavior.
        /// </summary>        
        Exclamation,
    }
}
