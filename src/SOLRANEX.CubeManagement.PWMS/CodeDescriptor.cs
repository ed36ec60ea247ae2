/*
 * Holds QR encoding settings, encodes text into a module matrix, and turns images into one-bit
 * bitmaps. Init supplies defaults, TryEncode fills Matrix, and Render draws that Matrix, so
 * TryEncode must succeed before Render is called. ConvertTo1Bit stands apart from the others: it
 * greys each pixel with GetGreyLevel and then dithers the result into a 1bpp bitmap.
 */
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace SOLRANEX.CubeManagement.PWMS

{
    public class CodeDescriptor
    {
        /// <summary>
        /// The defaults are the lowest error correction level L, a two-module quiet zone and one
        /// pixel per module.
        /// </summary>
        public static CodeDescriptor Init(string content)
        {
            CodeDescriptor Descriptor = new CodeDescriptor();
            Descriptor.Ecl = ErrorCorrectionLevel.L;
            Descriptor.Content = content;
            Descriptor.QuietZones = QuietZoneModules.Two;
            Descriptor.ModuleSize = 1;

            return Descriptor;
        }
        public ErrorCorrectionLevel Ecl;
        public string Content;

        public QuietZoneModules QuietZones;
        public int ModuleSize;
        public BitMatrix Matrix;
        /// <summary>
        /// Returns false and leaves Matrix unchanged when the encoder cannot fit Content at the
        /// chosen level.
        /// </summary>
        public bool TryEncode()
        {
            QrEncoder encoder = new QrEncoder(this.Ecl);
            QrCode code;
            if (!encoder.TryEncode(Content, out code))
                return false;

            Matrix = code.Matrix;
            return true;


        }

        /// <summary>
        /// Writes Matrix as a BMP into ms at ModuleSize pixels per module, with a QuietZones
        /// margin.
        /// </summary>
        internal void Render(MemoryStream ms)
        {
            GraphicsRenderer renderer = new GraphicsRenderer(new FixedModuleSize(ModuleSize, QuietZones));
            renderer.WriteToStream(Matrix, ImageFormat.Bmp, ms);

        }



        /// <summary>
        /// Convert Bitmap to 1bppIndexed format using Floyd-Steinberg dithering algorithm
        /// </summary>
        /// <param name="input">The Bitmap to convert</param>
        /// <returns>Converted Bitmap in 1bppIndexed format</returns>
        public static Bitmap ConvertTo1Bit(Bitmap input)
        {
            byte[] masks = new byte[] { 0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01 };
            Bitmap output = new Bitmap(input.Width, input.Height, PixelFormat.Format1bppIndexed);
            // These are the per-pixel working values: grey 0.0 to 1.0 is scaled to -32 to 32 so it
            // fits in an sbyte, so grey 0.75 becomes 16.
            sbyte[,] error = new sbyte[input.Width, input.Height];

            BitmapData reader = input.LockBits(new Rectangle(0, 0, input.Width, input.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                IntPtr scan0 = reader.Scan0;
                byte[] buffer = new byte[reader.Stride];
                for (int y = 0; y < reader.Height; y++, scan0 += reader.Stride)
                {
                    // Rows are read as 24bpp with bytes stored blue, green, red, which is why the
                    // +2, +1 and +0 offsets are passed as r, g and b.
                    Marshal.Copy(scan0, buffer, 0, buffer.Length);
                    for (int x = 0; x < input.Width; x++)
                    {
                        error[x, y] = (sbyte)(64.0 *
                            (GetGreyLevel(buffer[x * 3 + 2], buffer[x * 3 + 1], buffer[x * 3]) - 0.5));
                    }
                }
            }
            finally
            {
                input.UnlockBits(reader);
            }

            BitmapData writer = output.LockBits(new Rectangle(0, 0, output.Width, output.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                IntPtr scan0 = writer.Scan0;
                for (int y = 0; y < writer.Height; y++, scan0 += writer.Stride)
                {
                    // A fresh zeroed row buffer for each line means only set bits need writing;
                    // pixel x lands in byte x/8, most significant bit first.
                    byte[] buffer = new byte[writer.Stride];
                    for (int x = 0; x < input.Width; x++)
                    {
                        bool set = error[x, y] > 0;
                        if (set)
                            buffer[x / 8] |= masks[x % 8];
                        // This is the residual after thresholding at plus or minus 32. A value of
                        // 16 is set and leaves -16, which pushes 7/16 (-7) to the right and 3/16,
                        // 5/16 and 1/16 into the row below, skipping neighbours past the image
                        // edges.
                        sbyte err = (sbyte)(error[x, y] - (set ? 32 : -32));
                        if (x < input.Width - 1)
                            error[x + 1, y] += (sbyte)(7 * err / 16);
                        if (y < input.Height - 1)
                        {
                            if (x > 0)
                                error[x - 1, y + 1] += (sbyte)(3 * err / 16);
                            error[x, y + 1] += (sbyte)(5 * err / 16);
                            if (x < input.Width - 1)
                                error[x + 1, y + 1] += (sbyte)(err / 16);
                        }
                    }
                    Marshal.Copy(buffer, 0, scan0, writer.Stride);
                }
            }
            finally
            {
                output.UnlockBits(writer);
            }

            return output;
        }

        /// <summary>
        /// Convert RGB to Grey
        /// </summary>
        /// <returns>Greylevel between 0.0 and 1.0</returns>
        public static double GetGreyLevel(byte r, byte g, byte b)
        {
            // The weights sum to 1, so pure white maps to 1.0 and black to 0.0.
            return (r * 0.299 + g * 0.587 + b * 0.114) / 255.0;
        }
    }
}
