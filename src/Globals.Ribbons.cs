/*
 * Builds the ribbon collection from the shared factory on first read and then reuses it, so
 * Globals.Factory must be set before that first read.
 */
using Microsoft.Office.Tools.Ribbon;
using Office = Microsoft.Office.Core;

namespace VellaVan
{
    internal sealed partial class Globals
    {
        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if ((Globals._ThisRibbonCollection == null))
                {
                    Globals._ThisRibbonCollection = new ThisRibbonCollection(Globals.Factory.GetRibbonFactory());
                }
                return Globals._ThisRibbonCollection;
            }
        }
    }
}
