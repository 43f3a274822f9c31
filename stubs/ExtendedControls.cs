// Stand-in for the CMS framework (CMS.ExtendedControls): the date picker's "no date" value. See
// README.
using System;

namespace CMS.ExtendedControls
{
    /// <summary>
    /// Date and time picker.
    /// </summary>
    public class DateTimePicker
    {
        /// <summary>
        /// Date and time that stands for no date.
        /// </summary>
        public static readonly DateTime NOT_SELECTED = DateTime.MinValue;
    }
}
