/*
 * Holds one infrared command's data as public fields, with a repeat offset derived from Repeat and
 * ordering by Position.
 */
namespace gTools
{
    using System;

    public class TIRCommand
    {
        public string Brand;
        public int Carrier;
        public int Count;
        public string Model;
        public string Name;
        public int Position;
        public string Remote;
        public int Repeat;
        /// <summary>
        /// Half of Repeat using integer division, so 5 gives 2, while zero or negative Repeat gives
        /// 0.
        /// </summary>
        public int RepeatOffset
        {
            get
            {
                if (this.Repeat > 0)
                {
                    return (this.Repeat / 2);
                }
                return 0;
            }
        }
        public int Size;
        public string SegmentsString;
        public TCommandToggleMode TogglePart;
        public bool ToggleMode;
        public string TimesString;

        public TIRCommand()
        {
            this.Size = 0;
            this.ToggleMode = false;
            this.SegmentsString = "";
            this.TimesString = "";
        }

        /// <summary>
        /// Orders by Position. The cast throws InvalidCastException for any other type, and null
        /// throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            TIRCommand command = (TIRCommand)obj;
            return this.Position.CompareTo(command.Position);
        }
    }
}
