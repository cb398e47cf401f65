// Stand-in for the vendor's licence server, which can't be had here: it refuses every licence.
namespace RALVINIXGuardian
{
    internal static class LisansSunucusu
    {
        public static string Sorgula(string cihazId, string aktivasyon, string lisans)
        {
            return "Lisans sunucusu bu lisansı onaylamadı.";
        }
    }
}
