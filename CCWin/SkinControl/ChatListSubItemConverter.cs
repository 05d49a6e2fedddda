/*
 * Adds nothing to ExpandableObjectConverter, so objects it converts show their properties as
 * expandable children in property grids.
 */
using System.ComponentModel;

namespace CCWin.SkinControl
{
    public class ChatListSubItemConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// A public parameterless constructor lets the component model create this converter from
        /// its type.
        /// </summary>
        public ChatListSubItemConverter()
        {
        }
    }
}
