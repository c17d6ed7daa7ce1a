/*
 * Shows two checkboxes that mirror the NoLockScreen and VerboseStatus policy values under HKLM.
 * Loading the form runs ReadSettings, which sets both boxes from the registry while the inherited
 * Loading flag is raised. After that, each CheckedChanged handler writes or deletes only its own
 * value. The handlers do nothing until ReadSettings clears Loading at its end.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using WinaeroControls;

namespace LockScreenCustomizer {
    /// <summary>
    /// Dialog for two machine-wide sign-in policies under HKLM. Each checkbox writes to the
    /// registry as soon as it changes; there is no separate save step.
    /// </summary>
    public class FormLogonBehavior : FormEx {
        /// <summary>
        /// Settings are not read here. The Load event calls ReadSettings when the form is about to
        /// show.
        /// </summary>
        public FormLogonBehavior() {
            InitializeComponent();
        }

        public override void ReadSettings() {
            // Loading stops the CheckedChanged handlers from writing back the values being read.
            // Clear it only after both boxes are set.
            Loading = true;

            // CreateSubKey opens the key for writing and creates it if absent, so a missing key is
            // created rather than reported as absent.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Microsoft\Windows\Personalization");
            // Only a stored value of 1 counts as on. A missing value defaults to 0, so the box
            // starts unchecked.
            chkDisableLockScreen.Checked = ((int)key.GetValue("NoLockScreen", 0) == 1);
            key.Close();

            // The verbose-status value lives under a different policy key, so the first key is
            // closed before a second one is opened.
            key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\System");
            chkVerboseMessages.Checked = ((int)key.GetValue("VerboseStatus", 0) == 1);
            key.Close();
            Loading = false;
        }

        private void chkDisableLockScreen_CheckedChanged(object sender, EventArgs e) {
            if (Loading)
                return;
            // Each toggle opens the key afresh and closes it again, so no handle is held between
            // clicks.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Microsoft\Windows\Personalization");
            if (key != null) {
                // Turning a policy off removes the value rather than writing 0, which leaves the
                // policy unset. Passing false means a value that is already gone raises no error.
                if (chkDisableLockScreen.Checked)
                    key.SetValue("NoLockScreen", 1, RegistryValueKind.DWord);
                else
                    key.DeleteValue("NoLockScreen", false);
                key.Close();
            }
        }

        /// <summary>
        /// Works like the lock-screen handler. Checked writes VerboseStatus as DWORD 1 and
        /// unchecked deletes it, so ReadSettings later reads the missing value as 0 and shows the
        /// box cleared.
        /// </summary>
        private void chkVerboseMessages_CheckedChanged(object sender, EventArgs e) {
            if (Loading)
                return;
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\System");
            if (key != null) {
                if (chkVerboseMessages.Checked)
                    key.SetValue("VerboseStatus", 1, RegistryValueKind.DWord);
                else
                    key.DeleteValue("VerboseStatus", false);
                key.Close();
            }
        }

        /// <summary>
        /// Reading on Load rather than in the constructor means the boxes reflect the registry at
        /// the moment the form loads.
        /// </summary>
        private void FormLogonBehavior_Load(object sender, EventArgs e) {
            ReadSettings();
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
            // Only the designer container is disposed here, and the base form releases the
            // controls it holds.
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
            this.grpAdvancedSettings = new WinaeroControls.GroupBoxEx();
            this.chkVerboseMessages = new WinaeroControls.CheckBoxEx();
            this.chkDisableLockScreen = new WinaeroControls.CheckBoxEx();
            this.btnClose = new WinaeroControls.ButtonEx();
            this.grpAdvancedSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpAdvancedSettings
            // 
            this.grpAdvancedSettings.Controls.Add(this.chkVerboseMessages);
            this.grpAdvancedSettings.Controls.Add(this.chkDisableLockScreen);
            this.grpAdvancedSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpAdvancedSettings.Location = new System.Drawing.Point(10, 5);
            this.grpAdvancedSettings.Name = "grpAdvancedSettings";
            this.grpAdvancedSettings.Padding = new System.Windows.Forms.Padding(10, 5, 3, 3);
            this.grpAdvancedSettings.Size = new System.Drawing.Size(266, 60);
            this.grpAdvancedSettings.TabIndex = 0;
            this.grpAdvancedSettings.TabStop = false;
            this.grpAdvancedSettings.Text = "Logon Settings";
            this.grpAdvancedSettings.Translated = false;
            this.grpAdvancedSettings.TranslatorID = "grpAdvancedSettings";
            // 
            // chkVerboseMessages
            // 
            this.chkVerboseMessages.AutoSize = true;
            this.chkVerboseMessages.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkVerboseMessages.Location = new System.Drawing.Point(10, 35);
            this.chkVerboseMessages.Name = "chkVerboseMessages";
            this.chkVerboseMessages.Size = new System.Drawing.Size(253, 17);
            this.chkVerboseMessages.TabIndex = 1;
            this.chkVerboseMessages.Text = "Enable Verbose Logon Messages";
            this.chkVerboseMessages.Translated = false;
            this.chkVerboseMessages.TranslatorID = "chkVerboseMessages";
            this.chkVerboseMessages.UseVisualStyleBackColor = true;
            this.chkVerboseMessages.CheckedChanged += new System.EventHandler(this.chkVerboseMessages_CheckedChanged);
            // 
            // chkDisableLockScreen
            // 
            this.chkDisableLockScreen.AutoSize = true;
            this.chkDisableLockScreen.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkDisableLockScreen.Location = new System.Drawing.Point(10, 18);
            this.chkDisableLockScreen.Name = "chkDisableLockScreen";
            this.chkDisableLockScreen.Size = new System.Drawing.Size(253, 17);
            this.chkDisableLockScreen.TabIndex = 0;
            this.chkDisableLockScreen.Text = "Disable Lock Screen";
            this.chkDisableLockScreen.Translated = false;
            this.chkDisableLockScreen.TranslatorID = "chkDisableLockScreen";
            this.chkDisableLockScreen.UseVisualStyleBackColor = true;
            this.chkDisableLockScreen.CheckedChanged += new System.EventHandler(this.chkDisableLockScreen_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(187, 71);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(89, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Translated = false;
            this.btnClose.TranslatorID = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // FormLogonBehavior
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(286, 102);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.grpAdvancedSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogonBehavior";
            this.Padding = new System.Windows.Forms.Padding(10, 5, 10, 10);
            this.Text = "Change Logon Behavior";
            this.TranslatorID = "FormLogonBehavior";
            this.Load += new System.EventHandler(this.FormLogonBehavior_Load);
            this.grpAdvancedSettings.ResumeLayout(false);
            this.grpAdvancedSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer-created controls. The two checkboxes are the only state this form reads and
        /// writes.
        /// </summary>
        private WinaeroControls.GroupBoxEx grpAdvancedSettings;
        private WinaeroControls.CheckBoxEx chkDisableLockScreen;
        private WinaeroControls.CheckBoxEx chkVerboseMessages;
        private WinaeroControls.ButtonEx btnClose;
    }
}
