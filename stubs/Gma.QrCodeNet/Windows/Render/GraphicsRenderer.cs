// Stands in for Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer: draws a QR code's modules, black on white,
// with its quiet zone, into an image of the given format.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public class GraphicsRenderer
    {
        private readonly FixedModuleSize size;

        public GraphicsRenderer(FixedModuleSize size)
        {
            this.size = size;
        }

        public void WriteToStream(BitMatrix matrix, ImageFormat imageFormat, Stream stream)
        {
            int quiet = (int)size.QuietZoneModules;
            int pixels = (matrix.Width + 2 * quiet) * size.ModuleSize;
            using (var bitmap = new Bitmap(pixels, pixels))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                for (int row = 0; row < matrix.Width; row++)
                    for (int column = 0; column < matrix.Width; column++)
                        if (matrix[row, column])
                            graphics.FillRectangle(Brushes.Black, (column + quiet) * size.ModuleSize, (row + quiet) * size.ModuleSize, size.ModuleSize, size.ModuleSize);
                bitmap.Save(stream, imageFormat);
            }
        }
    }
}
