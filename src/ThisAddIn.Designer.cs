using System.Collections.Generic;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Tools.Ribbon;

namespace VellaVan
{
    /// <summary>
    /// The add-in as the host loads it: the host creates it, initialises it (Application and Globals are set
    /// then), finishes the initialisation (the ribbon is created) and starts it.
    /// </summary>
    public sealed partial class ThisAddIn : OutlookAddInBase
    {
        internal Microsoft.Office.Interop.Outlook.Application Application;

        public ThisAddIn(Factory factory, System.IServiceProvider serviceProvider)
            : base(factory, serviceProvider, "AddIn", "ThisAddIn")
        {
            Globals.Factory = factory;
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Microsoft.Office.Interop.Outlook.Application>(typeof(Microsoft.Office.Interop.Outlook.Application), "Application");
            Globals.ThisAddIn = this;
        }

        protected override void FinishInitialization()
        {
            this.InternalStartup();
            base.FinishInitialization();
        }

        protected override IRibbonExtension[] CreateRibbonObjects()
        {
            return new IRibbonExtension[] { new ribOutlook() };
        }

        internal IList<IFormRegion> GetFormRegions()
        {
            return new List<IFormRegion>();
        }
    }

    internal sealed partial class ThisRibbonCollection : RibbonCollectionBase
    {
        internal ThisRibbonCollection(RibbonFactory factory)
            : base(factory)
        {
        }

        internal ribOutlook ribOutlook
        {
            get { return this.GetRibbon<ribOutlook>(); }
        }
    }

    internal sealed partial class ThisFormRegionCollection : FormRegionCollectionBase
    {
        internal ThisFormRegionCollection(IList<IFormRegion> list)
            : base(list)
        {
        }
    }
}
