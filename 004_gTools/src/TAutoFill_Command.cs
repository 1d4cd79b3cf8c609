/*
 * Declares a class whose only member is a public string Name.
 */
using System.Windows.Forms;

namespace gTools
{
    public class TAutoFill_Command
    {
        public string Name;        
    }
}
