using System.Windows.Forms;

namespace dortavel.geodesy.geosuite {
    /// <summary>
    /// Enumerates the possible results for a MemoryBox.
    /// </summary>
    public enum MemoryBoxResult {
        /// <summary>
        /// The selected "Yes" button.
        /// </summary>        
        Yes,
        /// <summary>
        /// The selected "Yes to all" button.
        /// </summary>        
        YesToAll,
        /// <summary>
        /// The selected "No" button.
        /// </summary>        
        No,
        /// <summary>
        /// The selected "No to all" button.
        /// </summary>        
        NoToAll,
        /// <summary>
        /// The selected "cancel" result.
        /// </summary>        
        Cancel,
    }
}
