/*
 * Keeps the licence record and a card log as files beside the executing assembly. writeLicanse
 * overwrites the licence file with three Base64-encoded lines (mode, then the two codes), and
 * readLicanse loads lines two and three into the public fields. checkLicance only forwards the
 * codes to LisansSunucusu.Sorgula without touching the file, and writeCardLog appends one
 * tab-separated line per card.
 */
using System;
using System.IO;
using System.Reflection;
using RenleVia;

namespace RALVINIXGuardian
{
    public class DBOperator
    {
        // The same file that DaltaTec.InstallerClass removes on uninstall.
        private string strLocalData = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\sysWriter.ralvinix";

        private string strCardLog = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\sysWriterCards.ralvinix";

        public string aktivasyon_kodu = "";

        public string lisans = "";

        public void writeLicanse(string mod, string aktivasyon, string lisans)
        {
            File.WriteAllLines(this.strLocalData, new string[] { Islem.Base64Encode(mod), Islem.Base64Encode(aktivasyon), Islem.Base64Encode(lisans) });
        }

        public bool readLicanse()
        {
            if (!File.Exists(this.strLocalData))
            {
                return false;
            }
            string[] satirlar = File.ReadAllLines(this.strLocalData);
            // A file with fewer than three lines counts as no licence, and the fields keep their
            // earlier values.
            if (satirlar.Length < 3)
            {
                return false;
            }
            this.aktivasyon_kodu = Islem.Base64Decode(satirlar[1]);
            this.lisans = Islem.Base64Decode(satirlar[2]);
            // Base64Decode returns an empty string for damaged text, as the tests show, so a
            // corrupted line also yields false.
            return this.aktivasyon_kodu != "" && this.lisans != "";
        }

        public string checkLicance(string cihazId, string aktivasyon, string lisans)
        {
            return LisansSunucusu.Sorgula(cihazId, aktivasyon, lisans);
        }

        public void writeCardLog(string ad, string brans, string tarih)
        {
            File.AppendAllText(this.strCardLog, ad + "\t" + brans + "\t" + tarih + Environment.NewLine);
        }
    }
}
