using System;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RALVINIXGuardian;
using RenleVia;

namespace DaldeTo
{
    public static class Program
    {
        // Held for the program's whole run: a font made from the collection fails once it is freed.
        public static readonly PrivateFontCollection Fonts = LoadFonts();

        [STAThread]
        private static void Main()
        {
            ServiceCardOperator sco = new ServiceCardOperator();
            Islem islem = new Islem(sco, Fonts);
            if (!sco.dbOperator.readLicanse())
            {
                islem.setLisans(sco.UID.ToString());
            }
            Application.Run(islem);
        }

        private static PrivateFontCollection LoadFonts()
        {
            PrivateFontCollection fonts = new PrivateFontCollection();
            foreach (byte[] font in new byte[][] { Properties.Resources.RenleVia_Century751, Properties.Resources.RenleVia_CenturyGothic })
            {
                // The collection reads the font from this memory for as long as it lives, so it is never freed.
                IntPtr data = Marshal.AllocCoTaskMem(font.Length);
                Marshal.Copy(font, 0, data, font.Length);
                fonts.AddMemoryFont(data, font.Length);
            }
            return fonts;
        }
    }
}
