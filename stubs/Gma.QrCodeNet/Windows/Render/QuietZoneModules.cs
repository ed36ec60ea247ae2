// Stands in for Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules: the width of the light border, in modules.
namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum QuietZoneModules
    {
        Zero = 0,
        Two = 2,
        Four = 4
    }
}
