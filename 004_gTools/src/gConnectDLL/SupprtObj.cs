/*
 * Declares the login choice enum and callbacks for status display and login choice.
 */
using System.Windows.Forms;

namespace gConnectDLL
{
    public delegate void DisplayStatus_Delegate(bool status);
    public delegate void LoginSelection_Delegate(LoginSelection_Enum selection);
    public enum LoginSelection_Enum { OK, Cancel };

}
