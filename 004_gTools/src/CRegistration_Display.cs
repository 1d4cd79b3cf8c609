using System.Drawing;
using System.Windows.Forms;
using HLUserRegistration;

namespace gTools
{
    /// <summary>
    /// Registration page: this PC's registration from the registration server, with the region,
    /// country and state lists, to edit and send; a registration sets ConfigData.UserID.
    /// </summary>
    public class CRegistration_Display : UserControl
    {
        private CConfigData ConfigData;
        private UserRegistration Registration = new UserRegistration(null, null);

        public CRegistration_Display(CConfigData c)
        {
            ConfigData = c;
            RegistrationEditor editor = new RegistrationEditor(Registration) { Dock = DockStyle.Fill };
            editor.Registered += delegate { ConfigData.UserID = Registration.ID; };
            Controls.Add(editor);
            Controls.Add(new Label() { Text = "Registration", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
        }

        public void Closing()
        {
            Registration.Cancel();
        }
    }
}
