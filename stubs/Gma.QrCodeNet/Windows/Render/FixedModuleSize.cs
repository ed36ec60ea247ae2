// Stands in for Gma.QrCodeNet.Encoding.Windows.Render.FixedModuleSize: pixels per module and the quiet zone.
namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public class FixedModuleSize
    {
        public FixedModuleSize(int moduleSize, QuietZoneModules quietZoneModules)
        {
            ModuleSize = moduleSize;
            QuietZoneModules = quietZoneModules;
        }

        public int ModuleSize { get; }

        public QuietZoneModules QuietZoneModules { get; }
    }
}
