/*
 * Lets the user pick the interface language. Loading the form fills the drop-down with
 * Translator's installed languages and selects the one saved in the settings. OK writes the
 * selection back through Translator and closes. Cancel is the form's CancelButton and has no
 * handler of its own, so it closes without saving.
 */
using System;
using System.Windows.Forms;
using WinaeroControls;
using WinaeroControls.Classes;

namespace LockScreenCustomizer {
    /// <summary>
    /// The program's settings: the interface language, chosen among the installed translations.
    /// OK saves it; the program reads it at its next start.
    /// </summary>
    public class FormSettings : FormEx {
        public FormSettings() {
            InitializeComponent();
        }

        public override void ReadSettings() {
            // Cleared first so that a repeated ReadSettings call does not list each language
            // twice.
            cmbLanguage.Items.Clear();
            cmbLanguage.Items.AddRange(Translator.GetInstalledLanguages());
            // A saved language with no matching entry, such as one whose translation file was
            // removed, leaves the list with no selection.
            cmbLanguage.SelectedItem = Translator.GetLanguageFromSettings();
        }

        private void FormSettings_Load(object sender, EventArgs e) {
            ReadSettings();
        }

        /// <summary>
        /// Also runs on Enter, since this button is the form's AcceptButton.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            // With no selection nothing is saved, so the stored language stays as it was.
            if (cmbLanguage.SelectedItem != null)
                Translator.SaveLanguageToSettings(cmbLanguage.SelectedItem.ToString());
            Close();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblLanguage = new WinaeroControls.LabelEx();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.btnOK = new WinaeroControls.ButtonEx();
            this.btnCancel = new WinaeroControls.ButtonEx();
            this.SuspendLayout();
            // 
            // lblLanguage
            // 
            this.lblLanguage.Location = new System.Drawing.Point(10, 10);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(266, 30);
            this.lblLanguage.TabIndex = 0;
            this.lblLanguage.Text = "Interface language (used from the next start):";
            this.lblLanguage.Translated = false;
            this.lblLanguage.TranslatorID = "lblInterfaceLanguage";
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.Location = new System.Drawing.Point(10, 43);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(266, 21);
            this.cmbLanguage.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(92, 75);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(89, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Translated = false;
            this.btnOK.TranslatorID = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(187, 75);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translated = false;
            this.btnCancel.TranslatorID = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormSettings
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(286, 108);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettings";
            this.Text = "Settings";
            this.TranslatorID = "FormSettings";
            this.Load += new System.EventHandler(this.FormSettings_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private WinaeroControls.LabelEx lblLanguage;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private WinaeroControls.ButtonEx btnOK;
        private WinaeroControls.ButtonEx btnCancel;
    }
}
