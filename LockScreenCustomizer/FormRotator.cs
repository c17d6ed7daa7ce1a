/*
 * Lets the user turn a lock-screen slideshow on for the current user, for the default lock screen,
 * or for both, and edit the folders it draws from. Targets and folders are both stored as value
 * names, under SLIDESHOW_KEY and SLIDESHOW_FOLDERS_KEY. A logon task identified by TASK_GUID is
 * kept while any target remains. ReadSettings fills both checkboxes and the folder list under the
 * Loading flag. Each checkbox change then calls SaveSettings, which rewrites both targets and
 * creates or deletes the task, and then ChangeControlsState. The folder buttons edit the registry
 * and rebuild the list without touching the task.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using WinaeroControls;

namespace LockScreenCustomizer {
    /// <summary>
    /// Configures the sign-in slideshow. The value names under SLIDESHOW_KEY mark what gets
    /// rotated: the current user's SID, "default" for the default lock screen, or both.
    /// </summary>
    public class FormRotator : FormEx {
        /// <summary>
        /// The constructor reads settings itself, so this form has no Load handler. The values stay
        /// as read here until ReadSettings is called again.
        /// </summary>
        public FormRotator() {
            InitializeComponent();
            // Settings are read here, before the form is shown, while Loading keeps the handlers
            // from saving.
            ReadSettings();
        }

        private void ChangeControlsState() {
            // Both targets share one folder list, so the list stays usable while either box is
            // checked.
            bool bEnabled = chkEnableRotation.Checked || chkRotateDefaultLockScreen.Checked;
            btnAddFolder.Enabled = bEnabled;
            btnRemoveFolder.Enabled = bEnabled;
            lvFolderList.Enabled = bEnabled;
        }

        private void PopulateFolders() {
            // Each folder path is stored as a value name with empty data, so the names alone make
            // up the list.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_FOLDERS_KEY);
            // An empty key yields an empty array and leaves the list blank. Items appear in the
            // order the registry returns the names.
            string[] sValueNames = key.GetValueNames();
            key.Close();

            // Clearing first lets every add and remove rebuild the list from the registry instead
            // of editing items one by one.
            lvFolderList.Items.Clear();

            for (int i = 0; i < sValueNames.Length; i++) {
                lvFolderList.Items.Add(sValueNames[i]);
            }
        }

        public override void ReadSettings() {
            Loading = true;

            RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_KEY);
            string[] sValueNames = key.GetValueNames();
            key.Close();
            Boolean bTaskExists = WinaeroControls.API.SchTasks.CheckTaskExistance(MainForm.TASK_GUID);
            // Both boxes start cleared and are set only when the sign-in task exists. Registry
            // entries without a task therefore show as off.
            chkRotateDefaultLockScreen.Checked = false;
            chkEnableRotation.Checked = false;
            if (bTaskExists) {
                for (int i = 0; i < sValueNames.Length; i++) {
                    // Names are compared with ==, so the match is exact and case-sensitive. For
                    // example, a value named "Default" would not tick the box.
                    if (sValueNames[i] == "default")
                        chkRotateDefaultLockScreen.Checked = true;

                    if (sValueNames[i] == MainForm.CurrentUserSID)
                        chkEnableRotation.Checked = true;

                }
            }

            // The folder list is filled before ChangeControlsState so its enabled state matches
            // the boxes just set. Loading is cleared last.
            PopulateFolders();
            ChangeControlsState();
            Loading = false;
        }

        /// <summary>
        /// Both target values are rewritten from the current boxes on every call, whichever box
        /// changed, so the two names end up matching the two checkboxes.
        /// </summary>
        private void SaveSettings() {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_KEY);
            if (chkEnableRotation.Checked) {
                // The data is an empty string; only the presence of the name marks the target.
                key.SetValue(MainForm.CurrentUserSID, "", RegistryValueKind.String);
            } else {
                key.DeleteValue(MainForm.CurrentUserSID, false);
            }
            if (chkRotateDefaultLockScreen.Checked) {
                key.SetValue("default", "", RegistryValueKind.String);
            } else {
                key.DeleteValue("default", false);
            }
            // These names are read after this user's changes are applied. They may include other
            // users' SIDs, which also keep the task alive.
            string[] sValueNames = key.GetValueNames();
            key.Close();
            //check or create task
            Boolean bTaskExists = WinaeroControls.API.SchTasks.CheckTaskExistance(MainForm.TASK_GUID);
            // The task exists exactly while at least one target remains. It is created for the
            // first entry and deleted when the last one goes.
            if (sValueNames.Length > 0) {
                // The task is created only when it is missing, so later targets reuse the one
                // already scheduled.
                if (!bTaskExists) {
                    // The LogonTrigger runs this executable with the "rotate" argument at every
                    // sign-in.
                    WinaeroControls.API.SchTasks.CreateElevatedTask(MainForm.TASK_GUID, Application.ExecutablePath, "rotate", "", false, @"<Triggers><LogonTrigger><Enabled>true</Enabled></LogonTrigger></Triggers>");
                }
            } else {
                // Example: this user's SID was the only name and the box is now unchecked, so the
                // count is 0 here and an existing task is removed. Another user's SID left in the
                // key would keep the task.
                if (bTaskExists)
                    WinaeroControls.API.SchTasks.DeleteElevatedTask(MainForm.TASK_GUID);
            }
        }

        /// <summary>
        /// The Loading guard keeps ReadSettings' own box updates from triggering a save and a task
        /// change.
        /// </summary>
        private void chkEnableRotation_CheckedChanged(object sender, EventArgs e) {
            if (Loading)
                return;
            SaveSettings();
            ChangeControlsState();
        }

        /// <summary>
        /// Same path as the other box. SaveSettings always writes both targets, so either handler
        /// gives the same registry result.
        /// </summary>
        private void chkRotateDefaultLockScreen_CheckedChanged(object sender, EventArgs e) {
            if (Loading)
                return;
            SaveSettings();
            ChangeControlsState();
        }

        private void btnAddFolder_Click(object sender, EventArgs e) {

            WinaeroControls.Classes.OpenFolderDialog fd = new WinaeroControls.Classes.OpenFolderDialog();

            // If the dialog is cancelled nothing is written, but the list is still rebuilt below.
            if (fd.ShowDialog(this) == DialogResult.OK) {
                RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_FOLDERS_KEY);
                // The path is the value name, so adding a folder that is already listed overwrites
                // its entry instead of duplicating it.
                key.SetValue(fd.Folder, "");
                key.Close();
            }
            PopulateFolders();
        }

        private void btnRemoveFolder_Click(object sender, EventArgs e) {
            // With nothing selected, the key is not even opened.
            if (lvFolderList.SelectedItems.Count == 0)
                return;

            RegistryKey key = Registry.LocalMachine.CreateSubKey(MainForm.SLIDESHOW_FOLDERS_KEY);
            // Entries are removed by item text. The list is rebuilt only after the loop, so
            // SelectedItems does not shift during iteration.
            for (int i = 0; i < lvFolderList.SelectedItems.Count; i++) {
                var item = lvFolderList.SelectedItems[i];
                // Passing false turns a name that is already gone into a no-op rather than an
                // error.
                key.DeleteValue(item.Text, false);
            }
            key.Close();
            PopulateFolders();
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
            // Disposes the designer container, then lets the base form release its controls.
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
            this.lblRotatorInfo = new WinaeroControls.LabelEx();
            this.lvFolderList = new WinaeroControls.ListViewEx();
            this.colFolders = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.tblCheckBoxes = new System.Windows.Forms.TableLayoutPanel();
            this.chkRotateDefaultLockScreen = new WinaeroControls.CheckBoxEx();
            this.chkEnableRotation = new WinaeroControls.CheckBoxEx();
            this.tblButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new WinaeroControls.ButtonEx();
            this.btnRemoveFolder = new WinaeroControls.ButtonEx();
            this.btnAddFolder = new WinaeroControls.ButtonEx();
            this.tblCheckBoxes.SuspendLayout();
            this.tblButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRotatorInfo
            // 
            this.lblRotatorInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblRotatorInfo.Location = new System.Drawing.Point(10, 10);
            this.lblRotatorInfo.Name = "lblRotatorInfo";
            this.lblRotatorInfo.Size = new System.Drawing.Size(470, 37);
            this.lblRotatorInfo.TabIndex = 0;
            this.lblRotatorInfo.Text = "This feature will cycle through a set of Lock screen images from folders specifie" +
    "d below every time you sign in.";
            this.lblRotatorInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRotatorInfo.Translated = false;
            this.lblRotatorInfo.TranslatorID = "lblRotatorInfo";
            // 
            // lvFolderList
            // 
            this.lvFolderList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFolders});
            this.lvFolderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFolderList.GridLines = true;
            this.lvFolderList.HideSelection = false;
            this.lvFolderList.Location = new System.Drawing.Point(10, 94);
            this.lvFolderList.Name = "lvFolderList";
            this.lvFolderList.Size = new System.Drawing.Size(470, 164);
            this.lvFolderList.TabIndex = 1;
            this.lvFolderList.Translated = true;
            this.lvFolderList.TranslatorID = null;
            this.lvFolderList.UseCompatibleStateImageBehavior = false;
            this.lvFolderList.View = System.Windows.Forms.View.Details;
            // 
            // colFolders
            // 
            this.colFolders.Text = "Folders (include subfolders)";
            this.colFolders.Width = 500;
            // 
            // tblCheckBoxes
            // 
            this.tblCheckBoxes.ColumnCount = 1;
            this.tblCheckBoxes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblCheckBoxes.Controls.Add(this.chkRotateDefaultLockScreen, 0, 1);
            this.tblCheckBoxes.Controls.Add(this.chkEnableRotation, 0, 0);
            this.tblCheckBoxes.Dock = System.Windows.Forms.DockStyle.Top;
            this.tblCheckBoxes.Location = new System.Drawing.Point(10, 47);
            this.tblCheckBoxes.Name = "tblCheckBoxes";
            this.tblCheckBoxes.RowCount = 2;
            this.tblCheckBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tblCheckBoxes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tblCheckBoxes.Size = new System.Drawing.Size(470, 47);
            this.tblCheckBoxes.TabIndex = 2;
            // 
            // chkRotateDefaultLockScreen
            // 
            this.chkRotateDefaultLockScreen.AutoSize = true;
            this.chkRotateDefaultLockScreen.Location = new System.Drawing.Point(3, 27);
            this.chkRotateDefaultLockScreen.Name = "chkRotateDefaultLockScreen";
            this.chkRotateDefaultLockScreen.Size = new System.Drawing.Size(244, 17);
            this.chkRotateDefaultLockScreen.TabIndex = 1;
            this.chkRotateDefaultLockScreen.Text = "Enable this feature for the default Lock screen";
            this.chkRotateDefaultLockScreen.Translated = false;
            this.chkRotateDefaultLockScreen.TranslatorID = "chkRotateDefaultLockScreen";
            this.chkRotateDefaultLockScreen.UseVisualStyleBackColor = true;
            this.chkRotateDefaultLockScreen.CheckedChanged += new System.EventHandler(this.chkRotateDefaultLockScreen_CheckedChanged);
            // 
            // chkEnableRotation
            // 
            this.chkEnableRotation.AutoSize = true;
            this.chkEnableRotation.Location = new System.Drawing.Point(3, 3);
            this.chkEnableRotation.Name = "chkEnableRotation";
            this.chkEnableRotation.Size = new System.Drawing.Size(114, 17);
            this.chkEnableRotation.TabIndex = 0;
            this.chkEnableRotation.Text = "Enable this feature";
            this.chkEnableRotation.Translated = false;
            this.chkEnableRotation.TranslatorID = "chkEnableRotation";
            this.chkEnableRotation.UseVisualStyleBackColor = true;
            this.chkEnableRotation.CheckedChanged += new System.EventHandler(this.chkEnableRotation_CheckedChanged);
            // 
            // tblButtons
            // 
            this.tblButtons.ColumnCount = 4;
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tblButtons.Controls.Add(this.btnClose, 3, 0);
            this.tblButtons.Controls.Add(this.btnRemoveFolder, 1, 0);
            this.tblButtons.Controls.Add(this.btnAddFolder, 0, 0);
            this.tblButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tblButtons.Location = new System.Drawing.Point(10, 258);
            this.tblButtons.Name = "tblButtons";
            this.tblButtons.RowCount = 1;
            this.tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblButtons.Size = new System.Drawing.Size(470, 32);
            this.tblButtons.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.Location = new System.Drawing.Point(373, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(94, 26);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.Translated = false;
            this.btnClose.TranslatorID = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnRemoveFolder
            // 
            this.btnRemoveFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRemoveFolder.Location = new System.Drawing.Point(153, 3);
            this.btnRemoveFolder.Name = "btnRemoveFolder";
            this.btnRemoveFolder.Size = new System.Drawing.Size(144, 26);
            this.btnRemoveFolder.TabIndex = 1;
            this.btnRemoveFolder.Text = "Remove Folder";
            this.btnRemoveFolder.Translated = false;
            this.btnRemoveFolder.TranslatorID = "btnRemoveFolder";
            this.btnRemoveFolder.UseVisualStyleBackColor = true;
            this.btnRemoveFolder.Click += new System.EventHandler(this.btnRemoveFolder_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAddFolder.Location = new System.Drawing.Point(3, 3);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(144, 26);
            this.btnAddFolder.TabIndex = 0;
            this.btnAddFolder.Text = "Add Folder";
            this.btnAddFolder.Translated = false;
            this.btnAddFolder.TranslatorID = "btnAddFolder";
            this.btnAddFolder.UseVisualStyleBackColor = true;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // FormRotator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(490, 300);
            this.Controls.Add(this.lvFolderList);
            this.Controls.Add(this.tblButtons);
            this.Controls.Add(this.tblCheckBoxes);
            this.Controls.Add(this.lblRotatorInfo);
            this.Name = "FormRotator";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Text = "Lock Screen Slideshow";
            this.TranslatorID = "FormRotator";
            this.tblCheckBoxes.ResumeLayout(false);
            this.tblCheckBoxes.PerformLayout();
            this.tblButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Designer-created controls. The two checkboxes and lvFolderList hold all the state the
        /// methods read.
        /// </summary>
        private WinaeroControls.LabelEx lblRotatorInfo;
        private WinaeroControls.ListViewEx lvFolderList;
        private System.Windows.Forms.TableLayoutPanel tblCheckBoxes;
        private System.Windows.Forms.TableLayoutPanel tblButtons;
        private WinaeroControls.CheckBoxEx chkRotateDefaultLockScreen;
        private WinaeroControls.CheckBoxEx chkEnableRotation;
        private WinaeroControls.ButtonEx btnClose;
        private WinaeroControls.ButtonEx btnRemoveFolder;
        private WinaeroControls.ButtonEx btnAddFolder;
        private System.Windows.Forms.ColumnHeader colFolders;
    }
}
