/*
 * Carries one image file name as the payload of an EventArgs-based event.
 */
using System;

namespace beldazo.TumbnailDotnet
{
    public class ThumbnailControllerEventArgs : EventArgs
    {
        public string ImageFilename;

        public ThumbnailControllerEventArgs(string imageFilename)
        {
            ImageFilename = imageFilename;
        }
    }
}
