/*
 * Drives the Islem form through its controls to check the licence screen, activation, closing, the
 * message screen with card logging, the clipboard buttons, the Base64 helpers and uninstall
 * cleanup. The constructor deletes both data files and shows a fresh form for every test, and
 * Dispose frees it, so each test starts with no stored licence and no card log. Controls are
 * looked up by name. PictureBox clicks are raised through the protected OnClick by reflection,
 * because PictureBox has no PerformClick.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DaltaTec;
using RALVINIXGuardian;
using RenleVia;
using Xunit;

namespace DaldeTo.Tests
{
    // One class, so that no two tests share the data file or create forms at once.
    public class IslemTests : IDisposable
    {
        /// <summary>
        /// These paths must match the folder where DBOperator keeps its files, or the deletions and
        /// file checks would miss the real files.
        /// </summary>
        private static readonly string dir = Path.GetDirectoryName(typeof(Islem).Assembly.Location);
        private static readonly string dataFile = Path.Combine(dir, "sysWriter.ralvinix");
        private static readonly string cardLog = Path.Combine(dir, "sysWriterCards.ralvinix");

        private readonly ServiceCardOperator sco = new ServiceCardOperator();
        private readonly Islem islem;

        public IslemTests()
        {
            // File.Delete does nothing when the file is absent, so no existence check is needed.
            File.Delete(dataFile);
            File.Delete(cardLog);
            this.islem = new Islem(this.sco, Program.Fonts);
            // The form must be shown, because a child's Visible reads false while its form is
            // hidden, and the visibility asserts would fail.
            this.islem.Show();
        }

        public void Dispose()
        {
            this.islem.Dispose();
        }

        private T Get<T>(string name) where T : Control
        {
            // Searching all children reaches controls nested in group boxes. An unknown name makes
            // the indexing throw.
            return (T)this.islem.Controls.Find(name, true)[0];
        }

        private void Click(string pictureBox)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<PictureBox>(pictureBox), new object[] { EventArgs.Empty });
        }

        [Fact]
        public void LicenceScreenShowsStoredLicenceInBlue()
        {
            this.islem.setLisans(this.sco.UID.ToString());
            Assert.True(Get<GroupBox>("grpLicanse").Visible);
            Assert.False(Get<GroupBox>("grpMesaj").Visible);
            Assert.Equal(this.sco.UID.ToString(), Get<TextBox>("txtCihazId").Text);
            Assert.Equal(Color.White, Get<TextBox>("txtLicanseAktivasyon").BackColor);
            Assert.Equal(Color.Black, Get<TextBox>("txtLicanseLisans").ForeColor);

            // Once a licence is stored, the colours flip: before, the boxes are white with black
            // text; after, they are DodgerBlue with white text.
            this.sco.dbOperator.writeLicanse(this.sco.WORKING_MODE_WRITER.ToString(), "AKT-1", "LIS-2");
            this.islem.setLisans(this.sco.UID.ToString());
            Assert.Equal("AKT-1", Get<TextBox>("txtLicanseAktivasyon").Text);
            Assert.Equal("LIS-2", Get<TextBox>("txtLicanseLisans").Text);
            Assert.Equal(Color.DodgerBlue, Get<TextBox>("txtLicanseLisans").BackColor);
            Assert.Equal(Color.White, Get<TextBox>("txtLicanseAktivasyon").ForeColor);
        }

        [Fact]
        public void ActivationShowsRefusalAndStoresNothing()
        {
            this.islem.setLisans(this.sco.UID.ToString());
            Get<TextBox>("txtLicanseAktivasyon").Text = "AKT-1";
            Get<TextBox>("txtLicanseLisans").Text = "LIS-2";
            Get<Button>("btnLicanseOk").PerformClick();
            // The label shows whatever checkLicance returns for the same codes. That reply must
            // not be "ok", and readLicanse then proves nothing was stored.
            Assert.Equal(this.sco.dbOperator.checkLicance(this.sco.UID.ToString(), "AKT-1", "LIS-2"), Get<Label>("lblLUyari").Text);
            Assert.NotEqual("ok", Get<Label>("lblLUyari").Text);
            Assert.False(this.sco.dbOperator.readLicanse());
        }

        [Fact]
        public void CloseWithStoredLicenceClosesForm()
        {
            this.sco.dbOperator.writeLicanse(this.sco.WORKING_MODE_WRITER.ToString(), "AKT-1", "LIS-2");
            this.islem.setLisans(this.sco.UID.ToString());
            Get<Button>("btnLicenseCancel").PerformClick();
            // With a stored licence, Cancel closes and disposes the form instead of leaving it
            // open.
            Assert.True(this.islem.IsDisposed);
        }

        [Fact]
        public void MessageScreenRecordsCardOnlyWithWriteLog()
        {
            this.islem.setMesaj("Kart yazılmadı", false);
            Assert.Equal("Kart yazılmadı", Get<TextBox>("lblMesaj").Text);
            // With the flag false, no card log file is created at all.
            Assert.False(File.Exists(cardLog));

            this.islem.setMesaj("Kart yazıldı", true, "Ali Veli", "Kardiyoloji", "15.12.2026");
            Assert.Equal("Kart yazıldı", Get<TextBox>("lblMesaj").Text);
            Assert.True(Get<GroupBox>("grpMesaj").Visible);
            // The logged line is the three arguments joined by tabs, as writeCardLog writes them.
            Assert.Equal(new[] { "Ali Veli\tKardiyoloji\t15.12.2026" }, File.ReadAllLines(cardLog));
        }

        [Fact]
        public void ClipboardCopiesDeviceIdAndPastesTrimmed()
        {
            this.islem.setLisans(this.sco.UID.ToString());
            Click("pClipUID");
            Assert.Equal(this.sco.UID.ToString(), Clipboard.GetText());

            // The same clipboard text feeds both paste buttons, and each strips the spaces and the
            // line break.
            Clipboard.SetText("  AKT-1 \r\n");
            Click("pPasteAct");
            Click("pPasteLicanse");
            Assert.Equal("AKT-1", Get<TextBox>("txtLicanseAktivasyon").Text);
            Assert.Equal("AKT-1", Get<TextBox>("txtLicanseLisans").Text);
        }

        [Fact]
        public void Base64RoundTripsAndRejectsDamagedData()
        {
            Assert.Equal("Lisans Anahtarı", Islem.Base64Decode(Islem.Base64Encode("Lisans Anahtarı")));
            // Text that is not Base64 decodes to an empty string rather than throwing.
            Assert.Equal("", Islem.Base64Decode("bu base64 değil"));
        }

        [Fact]
        public void UninstallRemovesLocalDataBeforeAndAfter()
        {
            // installutil /u raises both events through these methods.
            foreach (string stage in new[] { "OnBeforeUninstall", "OnAfterUninstall" })
            {
                // The licence is rewritten before each stage, so each uninstall method is shown to
                // delete the file on its own.
                this.sco.dbOperator.writeLicanse(this.sco.WORKING_MODE_WRITER.ToString(), "AKT-1", "LIS-2");
                typeof(InstallerClass).GetMethod(stage, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new InstallerClass(), new object[] { new Hashtable() });
                Assert.False(File.Exists(dataFile), stage);
            }
        }
    }
}
