/*
 * A borderless form shows one of two panels over a shared operator object. One is a message panel
 * with an OK button; the other is a license panel where an activation code and a license key are
 * checked against the device ID. The caller picks the panel by calling setMesaj or setLisans after
 * construction, and both go through the operator's dbOperator. Clipboard icons copy the device ID
 * out and paste codes in. Closing the license panel without a stored license ends the process.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;

namespace RenleVia
{
    public class Islem : Form
    {
        /// <summary>
        /// Shared operator: its UID fills the device ID box, and its dbOperator handles card
        /// logging and reading, checking and writing the license.
        /// </summary>
        private RALVINIXGuardian.ServiceCardOperator sco;

        private IContainer components;

        private Button btnOk;

        private TextBox lblMesaj;

        private GroupBox grpMesaj;

        private GroupBox grpLicanse;

        private Label label2;

        private Label label1;

        private TextBox txtLicanseLisans;

        private TextBox txtLicanseAktivasyon;

        private Button btnLicanseOk;

        private Label label3;

        private Button btnLicenseCancel;

        private TextBox txtCihazId;

        private Label lblLUyari;

        private Label label4;

        private PictureBox pClipUID;

        private PictureBox pPasteAct;

        private PictureBox pPasteLicanse;

        public Islem(RALVINIXGuardian.ServiceCardOperator sc, PrivateFontCollection fonts)
        {
            this.InitializeComponent();
            this.lblMesaj.Font = new Font(fonts.Families[0], 10f);
            this.sco = sc;
            this.txtCihazId.Text = this.sco.UID.ToString();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// When writeLog is false, the three optional card fields are ignored and only the message
        /// is shown.
        /// </summary>
        public void setMesaj(string msg, bool writeLog, string _ad = "", string _brans = "", string _tarih = "")
        {
            if (writeLog)
            {
                this.sco.dbOperator.writeCardLog(_ad, _brans, _tarih);
            }
            this.lblMesaj.Text = msg;
            this.grpLicanse.Hide();
            this.grpMesaj.Show();
            this.btnOk.Show();
        }

        public void setLisans(string CihazId)
        {
            // With a stored license, both boxes are prefilled and shown white on blue. Otherwise
            // only their colours are reset to black on white, and any text already typed stays.
            if (this.sco.dbOperator.readLicanse())
            {
                this.txtLicanseAktivasyon.Text = this.sco.dbOperator.aktivasyon_kodu;
                this.txtLicanseLisans.Text = this.sco.dbOperator.lisans;
                this.txtLicanseAktivasyon.BackColor = (this.txtLicanseLisans.BackColor = Color.DodgerBlue);
                this.txtLicanseAktivasyon.ForeColor = (this.txtLicanseLisans.ForeColor = Color.White);
            }
            else
            {
                this.txtLicanseAktivasyon.BackColor = (this.txtLicanseLisans.BackColor = Color.White);
                this.txtLicanseAktivasyon.ForeColor = (this.txtLicanseLisans.ForeColor = Color.Black);
            }
            this.lblLUyari.Text = "";
            this.txtCihazId.Focus();
            this.grpLicanse.Show();
            this.grpMesaj.Hide();
        }

        private void btnLicanseOk_Click(object sender, EventArgs e)
        {
            string lisans = this.txtLicanseLisans.Text;
            string aktivasyon = this.txtLicanseAktivasyon.Text;
            string cihazId = this.txtCihazId.Text;
            string sonuc = this.sco.dbOperator.checkLicance(cihazId, aktivasyon, lisans);
            // Only the exact string "ok" counts as success; any other return value is shown to the
            // user as the warning text.
            if (sonuc == "ok")
            {
                this.sco.dbOperator.writeLicanse(this.sco.WORKING_MODE_WRITER.ToString(), aktivasyon, lisans);
                this.lblLUyari.Text = "Lisans başarıyla tanımlandı!...";
            }
            else
            {
                this.lblLUyari.Text = sonuc;
            }
        }

        public static string Base64Encode(string plainText)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Any input FromBase64String rejects, such as "abc" (length not a multiple of four) or
        /// null, ends in the catch and yields an empty string.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(base64EncodedData);
                return Encoding.UTF8.GetString(bytes);
            }
            catch
            {
                return "";
            }
        }

        private void btnLicenseCancel_Click(object sender, EventArgs e)
        {
            bool flag = this.sco.dbOperator.readLicanse();
            // The form may close normally only once a license is stored; otherwise the whole
            // process is killed rather than returning to the caller.
            if (flag)
            {
                base.Close();
            }
            else
            {
                Process.GetCurrentProcess().Kill();
            }
        }

        private void txtLicanseAktivasyon_TextChanged(object sender, EventArgs e)
        {
            // Assigning Text can raise TextChanged again, but the recursion stops because trimmed
            // text trims to itself. The assignment resets the caret, so it is moved back to the
            // end: pasting " AB12 " leaves "AB12" with the caret at 4.
            this.txtLicanseAktivasyon.Text = this.txtLicanseAktivasyon.Text.Trim();
            this.txtLicanseAktivasyon.SelectionStart = this.txtLicanseAktivasyon.TextLength;
        }

        private void txtLicanseLisans_TextChanged(object sender, EventArgs e)
        {
            // Same trim-and-restore-caret rule as the activation box.
            this.txtLicanseLisans.Text = this.txtLicanseLisans.Text.Trim();
            this.txtLicanseLisans.SelectionStart = this.txtLicanseLisans.TextLength;
        }

        private void pClipUID_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.txtCihazId.Text);
        }

        private void pPasteAct_Click(object sender, EventArgs e)
        {
            this.txtLicanseAktivasyon.Text = Clipboard.GetText();
        }

        private void pPasteLicanse_Click(object sender, EventArgs e)
        {
            this.txtLicanseLisans.Text = Clipboard.GetText();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// grpLicanse starts hidden, so the message panel shows until setLisans swaps them. Both
        /// buttons and the cancel button carry DialogResult.OK, so a modal caller sees OK either
        /// way.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Islem));
            this.btnOk = new Button();
            this.lblMesaj = new TextBox();
            this.grpMesaj = new GroupBox();
            this.grpLicanse = new GroupBox();
            this.pPasteLicanse = new PictureBox();
            this.pPasteAct = new PictureBox();
            this.pClipUID = new PictureBox();
            this.label4 = new Label();
            this.lblLUyari = new Label();
            this.txtCihazId = new TextBox();
            this.btnLicenseCancel = new Button();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.txtLicanseLisans = new TextBox();
            this.txtLicanseAktivasyon = new TextBox();
            this.btnLicanseOk = new Button();
            this.grpMesaj.SuspendLayout();
            this.grpLicanse.SuspendLayout();
            ((ISupportInitialize)this.pPasteLicanse).BeginInit();
            ((ISupportInitialize)this.pPasteAct).BeginInit();
            ((ISupportInitialize)this.pClipUID).BeginInit();
            base.SuspendLayout();
            this.btnOk.BackColor = Color.DodgerBlue;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.ForeColor = Color.White;
            this.btnOk.Location = new Point(488, 348);
            this.btnOk.Margin = new Padding(7);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(294, 71);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Tamam";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.lblMesaj.AccessibleRole = AccessibleRole.None;
            this.lblMesaj.BorderStyle = BorderStyle.None;
            this.lblMesaj.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Italic, GraphicsUnit.Point, 162);
            this.lblMesaj.ForeColor = SystemColors.ControlDarkDark;
            this.lblMesaj.Location = new Point(14, 149);
            this.lblMesaj.Margin = new Padding(7);
            this.lblMesaj.Multiline = true;
            this.lblMesaj.Name = "lblMesaj";
            this.lblMesaj.Size = new Size(1258, 163);
            this.lblMesaj.TabIndex = 5;
            this.lblMesaj.Text = "Aygıt bulunamadı...";
            this.lblMesaj.TextAlign = HorizontalAlignment.Center;
            this.grpMesaj.Controls.Add(this.lblMesaj);
            this.grpMesaj.Controls.Add(this.btnOk);
            this.grpMesaj.Font = new System.Drawing.Font("Century Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.grpMesaj.ForeColor = SystemColors.Highlight;
            this.grpMesaj.Location = new Point(89, 74);
            this.grpMesaj.Margin = new Padding(7);
            this.grpMesaj.Name = "grpMesaj";
            this.grpMesaj.Padding = new Padding(7);
            this.grpMesaj.Size = new Size(1286, 513);
            this.grpMesaj.TabIndex = 6;
            this.grpMesaj.TabStop = false;
            this.grpLicanse.Controls.Add(this.pPasteLicanse);
            this.grpLicanse.Controls.Add(this.pPasteAct);
            this.grpLicanse.Controls.Add(this.pClipUID);
            this.grpLicanse.Controls.Add(this.label4);
            this.grpLicanse.Controls.Add(this.lblLUyari);
            this.grpLicanse.Controls.Add(this.txtCihazId);
            this.grpLicanse.Controls.Add(this.btnLicenseCancel);
            this.grpLicanse.Controls.Add(this.label3);
            this.grpLicanse.Controls.Add(this.label2);
            this.grpLicanse.Controls.Add(this.label1);
            this.grpLicanse.Controls.Add(this.txtLicanseLisans);
            this.grpLicanse.Controls.Add(this.txtLicanseAktivasyon);
            this.grpLicanse.Controls.Add(this.btnLicanseOk);
            this.grpLicanse.Font = new System.Drawing.Font("Century Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.grpLicanse.ForeColor = SystemColors.Highlight;
            this.grpLicanse.Location = new Point(28, 27);
            this.grpLicanse.Margin = new Padding(7);
            this.grpLicanse.Name = "grpLicanse";
            this.grpLicanse.Padding = new Padding(7);
            this.grpLicanse.Size = new Size(1414, 627);
            this.grpLicanse.TabIndex = 7;
            this.grpLicanse.TabStop = false;
            this.grpLicanse.Text = " Lisans Bilgilerinizi Giriniz ";
            this.grpLicanse.Visible = false;
            this.pPasteLicanse.Cursor = Cursors.Hand;
            this.pPasteLicanse.Image = DaldeTo.Properties.Resources.clipboard_paste;
            this.pPasteLicanse.Location = new Point(28, 473);
            this.pPasteLicanse.Name = "pPasteLicanse";
            this.pPasteLicanse.Size = new Size(40, 50);
            this.pPasteLicanse.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pPasteLicanse.TabIndex = 16;
            this.pPasteLicanse.TabStop = false;
            this.pPasteLicanse.Click += new EventHandler(this.pPasteLicanse_Click);
            this.pPasteAct.Cursor = Cursors.Hand;
            this.pPasteAct.Image = DaldeTo.Properties.Resources.clipboard_paste;
            this.pPasteAct.Location = new Point(28, 305);
            this.pPasteAct.Name = "pPasteAct";
            this.pPasteAct.Size = new Size(40, 50);
            this.pPasteAct.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pPasteAct.TabIndex = 15;
            this.pPasteAct.TabStop = false;
            this.pPasteAct.Click += new EventHandler(this.pPasteAct_Click);
            this.pClipUID.Cursor = Cursors.Hand;
            this.pClipUID.Image = DaldeTo.Properties.Resources.clipboard;
            this.pClipUID.Location = new Point(934, 138);
            this.pClipUID.Name = "pClipUID";
            this.pClipUID.Size = new Size(56, 56);
            this.pClipUID.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pClipUID.TabIndex = 14;
            this.pClipUID.TabStop = false;
            this.pClipUID.Click += new EventHandler(this.pClipUID_Click);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(1082, 74);
            this.label4.Margin = new Padding(7, 0, 7, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(200, 37);
            this.label4.TabIndex = 12;
            this.label4.Text = "Cihaz Kimliği";
            this.lblLUyari.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblLUyari.ForeColor = Color.OrangeRed;
            this.lblLUyari.Location = new Point(128, 377);
            this.lblLUyari.Margin = new Padding(7, 0, 7, 0);
            this.lblLUyari.Name = "lblLUyari";
            this.lblLUyari.Size = new Size(1141, 49);
            this.lblLUyari.TabIndex = 11;
            this.lblLUyari.TextAlign = ContentAlignment.MiddleCenter;
            this.txtCihazId.BackColor = Color.DodgerBlue;
            this.txtCihazId.BorderStyle = BorderStyle.FixedSingle;
            this.txtCihazId.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtCihazId.ForeColor = Color.White;
            this.txtCihazId.Location = new Point(1000, 138);
            this.txtCihazId.Margin = new Padding(7);
            this.txtCihazId.Name = "txtCihazId";
            this.txtCihazId.ReadOnly = true;
            this.txtCihazId.Size = new Size(382, 56);
            this.txtCihazId.TabIndex = 10;
            this.txtCihazId.TextAlign = HorizontalAlignment.Center;
            this.btnLicenseCancel.BackColor = Color.DodgerBlue;
            this.btnLicenseCancel.DialogResult = DialogResult.OK;
            this.btnLicenseCancel.FlatStyle = FlatStyle.Flat;
            this.btnLicenseCancel.ForeColor = Color.White;
            this.btnLicenseCancel.Location = new Point(777, 542);
            this.btnLicenseCancel.Margin = new Padding(7);
            this.btnLicenseCancel.Name = "btnLicenseCancel";
            this.btnLicenseCancel.Size = new Size(294, 71);
            this.btnLicenseCancel.TabIndex = 9;
            this.btnLicenseCancel.Text = "Kapat";
            this.btnLicenseCancel.UseVisualStyleBackColor = false;
            this.btnLicenseCancel.Click += new EventHandler(this.btnLicenseCancel_Click);
            this.label3.Location = new Point(12, 62);
            this.label3.Margin = new Padding(7, 0, 7, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(905, 178);
            this.label3.TabIndex = 6;
            this.label3.Text = componentResourceManager.GetString("label3.Text");
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 428);
            this.label2.Margin = new Padding(7, 0, 7, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(230, 37);
            this.label2.TabIndex = 5;
            this.label2.Text = "Lisans Anahtarı";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 259);
            this.label1.Margin = new Padding(7, 0, 7, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(259, 37);
            this.label1.TabIndex = 4;
            this.label1.Text = "Aktivasyon Kodu";
            this.txtLicanseLisans.BorderStyle = BorderStyle.FixedSingle;
            this.txtLicanseLisans.Location = new Point(78, 475);
            this.txtLicanseLisans.Margin = new Padding(7);
            this.txtLicanseLisans.Multiline = true;
            this.txtLicanseLisans.Name = "txtLicanseLisans";
            this.txtLicanseLisans.Size = new Size(1304, 53);
            this.txtLicanseLisans.TabIndex = 3;
            this.txtLicanseLisans.TextChanged += new EventHandler(this.txtLicanseLisans_TextChanged);
            this.txtLicanseAktivasyon.BorderStyle = BorderStyle.FixedSingle;
            this.txtLicanseAktivasyon.Location = new Point(78, 305);
            this.txtLicanseAktivasyon.Margin = new Padding(7);
            this.txtLicanseAktivasyon.Multiline = true;
            this.txtLicanseAktivasyon.Name = "txtLicanseAktivasyon";
            this.txtLicanseAktivasyon.Size = new Size(1304, 53);
            this.txtLicanseAktivasyon.TabIndex = 2;
            this.txtLicanseAktivasyon.TextChanged += new EventHandler(this.txtLicanseAktivasyon_TextChanged);
            this.btnLicanseOk.BackColor = Color.DodgerBlue;
            this.btnLicanseOk.FlatStyle = FlatStyle.Flat;
            this.btnLicanseOk.ForeColor = Color.White;
            this.btnLicanseOk.Location = new Point(303, 540);
            this.btnLicanseOk.Margin = new Padding(7);
            this.btnLicanseOk.Name = "btnLicanseOk";
            this.btnLicanseOk.Size = new Size(294, 71);
            this.btnLicanseOk.TabIndex = 1;
            this.btnLicanseOk.Text = "Tamam";
            this.btnLicanseOk.UseVisualStyleBackColor = false;
            this.btnLicanseOk.Click += new EventHandler(this.btnLicanseOk_Click);
            base.AutoScaleDimensions = new SizeF(14f, 29f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            base.ClientSize = new Size(1470, 680);
            base.Controls.Add(this.grpLicanse);
            base.Controls.Add(this.grpMesaj);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            base.Margin = new Padding(7);
            base.Name = "Islem";
            this.Opacity = 0.98;
            this.Text = "RALVINIX Guardian Writer";
            this.grpMesaj.ResumeLayout(false);
            this.grpMesaj.PerformLayout();
            this.grpLicanse.ResumeLayout(false);
            this.grpLicanse.PerformLayout();
            ((ISupportInitialize)this.pPasteLicanse).EndInit();
            ((ISupportInitialize)this.pPasteAct).EndInit();
            ((ISupportInitialize)this.pClipUID).EndInit();
            base.ResumeLayout(false);
        }
    }
}
