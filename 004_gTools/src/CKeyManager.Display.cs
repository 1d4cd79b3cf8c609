using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Interactive UI for Key Manager
    /// </summary>
    public partial class CKeyManager_Display : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="c">Reference to the plugin config data</param>
        public CKeyManager_Display(CConfigData c)
        {
            ConfigData = c;
            // Builds the four key grids; the Activate and Install buttons start disabled, and
            // Deactivate starts hidden.
            InitializeComponent();
        }

        /// <summary>
        /// Pluging Config Data
        /// </summary>
        private CConfigData ConfigData;
    }
}
