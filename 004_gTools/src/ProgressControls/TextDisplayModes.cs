using System;

namespace ProgressControls
{
    /// <summary>
    /// Both equals Percentage | Text, which is 3, so test single modes bitwise or with HasFlag
    /// rather than by equality.
    /// </summary>
    [Flags]
    public enum TextDisplayModes
    {
        /// <summary>
        /// No text being shown
        /// </summary>
        None = 0,

        /// <summary>
        /// show the text composed of the current position and the maximum position in terms of a
        /// percentage (Position / Maximum)
        /// 
        /// e.g. "30%"
        /// </summary>
        Percentage = 1,

        /// <summary>
        /// Show the text supplied in the DisplayText property
        /// </summary>
        Text = 2,

        /// <summary>
        /// Shows both the percentage and text.
        /// e.g. "30% - some display text"
        /// </summary>
        Both = Percentage + Text
    }
}
