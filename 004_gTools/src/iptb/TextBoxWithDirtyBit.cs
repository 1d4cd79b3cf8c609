/*
 * Declares the callback that reports a text's dirty state.
 */
using System.Windows.Forms;

namespace iptb
{
    public delegate void TextDirty_delegate(bool state);
}
