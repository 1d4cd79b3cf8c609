/*
 * Builds the Upload Resources page: a bold title across the top and, below it, a top-down column
 * of buttons, each of which opens one upload dialog. Each button holds a factory delegate, so a
 * fresh dialog is built on every click, shown modally and disposed when it closes. An exception
 * from building or running that dialog is shown in an error box instead of escaping the click
 * handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace gTools
{
    /// <summary>
    /// Upload Resources page: one button per server upload dialog (new, update or delete an IR,
    /// serial or firmware file; manuals maintenance, new, edit, delete).
    /// </summary>
    public class CUploadResources_Display : UserControl
    {
        private CConfigData ConfigData;
        private FlowLayoutPanel pn_Buttons;

        public CUploadResources_Display(CConfigData c)
        {
            ConfigData = c;
            pn_Buttons = new FlowLayoutPanel() { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10) };
            // The delegates read the ConfigData field at click time, not when the button is added.
            // The integer given to CUploadResources_Manuals below is passed through as it stands.
            AddButton("New IR File", delegate { return new CUploadResources_IR(ConfigData, DisplayType.IR); });
            AddButton("New Serial File", delegate { return new CUploadResources_IR(ConfigData, DisplayType.Serial); });
            AddButton("New Firmware File", delegate { return new CUploadResources_IR(ConfigData, DisplayType.Firmware); });
            AddButton("Update IR File", delegate { return new CUploadResources_UpdateIR(ConfigData, DisplayType.IR); });
            AddButton("Update Serial File", delegate { return new CUploadResources_UpdateIR(ConfigData, DisplayType.Serial); });
            AddButton("Delete IR File", delegate { return new CUploadResources_IR_Delete(ConfigData, DisplayType.IR); });
            AddButton("Delete Serial File", delegate { return new CUploadResources_IR_Delete(ConfigData, DisplayType.Serial); });
            AddButton("Manuals Maintenance", delegate { return new CUploadResources_Manuals(ConfigData, 0); });
            AddButton("New Manual", delegate { return new CUploadResources_Manuals(ConfigData, 1); });
            AddButton("Edit Manual", delegate { return new CUploadResources_Manuals(ConfigData, 2); });
            AddButton("Delete Manual", delegate { return new CUploadResources_Manuals(ConfigData, 3); });
            Controls.Add(pn_Buttons);
            // This label is added after the Fill panel, so it is docked first and takes the top
            // strip, and the panel fills the space left beneath it.
            Controls.Add(new Label() { Text = "Upload Resources", Dock = DockStyle.Top, Height = 30, Font = new Font(Font.FontFamily, 12, FontStyle.Bold), Padding = new Padding(10, 5, 0, 0) });
        }

        private void AddButton(string text, Func<Form> dialog)
        {
            Button button = new Button() { Text = text, Width = 180, Height = 28 };
            button.Click += delegate
            {
                try
                {
                    // ShowDialog does not dispose a form when it closes, so the using block
                    // disposes it once the dialog returns.
                    using (Form form = dialog())
                    {
                        form.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    // The button's caption doubles as the error box title, which shows the user
                    // which dialog the failure came from.
                    MessageBox.Show(ex.Message, text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
            pn_Buttons.Controls.Add(button);
        }
    }
}
