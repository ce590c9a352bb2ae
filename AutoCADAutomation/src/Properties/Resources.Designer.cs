namespace AutoCADAutomation.Properties
{
    /// <summary>
    /// Typed access to the images in Properties/Resources.resx (resource name
    /// AutoCADAutomation.Properties.Resources).
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("AutoCADAutomation.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>The program's picture, shown by the layout rename prompt.</summary>
        internal static System.Drawing.Bitmap SSMPropEditor
        {
            get
            {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("SSMPropEditor");
            }
        }
    }
}
