namespace LockScreenCustomizer
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tblWindowLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tblLowerButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnSync = new WinaeroControls.ButtonEx();
            this.btnRotateBackground = new WinaeroControls.ButtonEx();
            this.btnSettings = new WinaeroControls.ButtonEx();
            this.btnLogonBehavior = new WinaeroControls.ButtonEx();
            this.tblLeftPane = new System.Windows.Forms.TableLayoutPanel();
            this.grpLanguageTime = new WinaeroControls.GroupBoxEx();
            this.tblLanguageTime = new System.Windows.Forms.TableLayoutPanel();
            this.rbDefault24hours = new WinaeroControls.RadioButtonEx();
            this.rbDefault12hours = new WinaeroControls.RadioButtonEx();
            this.lblLanguage = new WinaeroControls.LabelEx();
            this.lblTimeFormat = new WinaeroControls.LabelEx();
            this.grpBackgroundColors = new WinaeroControls.GroupBoxEx();
            this.tblBGColor = new System.Windows.Forms.TableLayoutPanel();
            this.cmbMetroColors = new WinaeroControls.ColorComboBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblColorSet = new WinaeroControls.LabelEx();
            this.btnRestoreSeattle = new WinaeroControls.ButtonEx();
            this.btnChangeBackground = new WinaeroControls.ButtonEx();
            this.lblBackgroundImage = new WinaeroControls.LabelEx();
            this.grpLockScreenPreview = new WinaeroControls.GroupBoxEx();
            this.lblDatePreview = new WinaeroControls.LabelEx();
            this.lblTimePreview = new WinaeroControls.LabelEx();
            this.pbLockScreenBackground = new System.Windows.Forms.PictureBox();
            this.lnkSync = new WinaeroControls.LinkLabelEx();
            this.winaeroStatusBar1 = new WinaeroControls.WinaeroStatusBar();
            this.localesCombo1 = new LocalesCombo();
            this.tblWindowLayout.SuspendLayout();
            this.tblLowerButtons.SuspendLayout();
            this.tblLeftPane.SuspendLayout();
            this.grpLanguageTime.SuspendLayout();
            this.tblLanguageTime.SuspendLayout();
            this.grpBackgroundColors.SuspendLayout();
            this.tblBGColor.SuspendLayout();
            this.grpLockScreenPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLockScreenBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // tblWindowLayout
            // 
            this.tblWindowLayout.ColumnCount = 2;
            this.tblWindowLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tblWindowLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblWindowLayout.Controls.Add(this.tblLowerButtons, 0, 2);
            this.tblWindowLayout.Controls.Add(this.tblLeftPane, 0, 0);
            this.tblWindowLayout.Controls.Add(this.grpLockScreenPreview, 1, 0);
            this.tblWindowLayout.Controls.Add(this.lnkSync, 0, 1);
            this.tblWindowLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblWindowLayout.Location = new System.Drawing.Point(0, 0);
            this.tblWindowLayout.Name = "tblWindowLayout";
            this.tblWindowLayout.Padding = new System.Windows.Forms.Padding(10, 5, 10, 0);
            this.tblWindowLayout.RowCount = 4;
            this.tblWindowLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 234F));
            this.tblWindowLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tblWindowLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tblWindowLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblWindowLayout.Size = new System.Drawing.Size(632, 301);
            this.tblWindowLayout.TabIndex = 0;
            // 
            // tblLowerButtons
            // 
            this.tblLowerButtons.ColumnCount = 5;
            this.tblWindowLayout.SetColumnSpan(this.tblLowerButtons, 10);
            this.tblLowerButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 172F));
            this.tblLowerButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 167F));
            this.tblLowerButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLowerButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 123F));
            this.tblLowerButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tblLowerButtons.Controls.Add(this.btnSync, 2, 0);
            this.tblLowerButtons.Controls.Add(this.btnRotateBackground, 1, 0);
            this.tblLowerButtons.Controls.Add(this.btnSettings, 4, 0);
            this.tblLowerButtons.Controls.Add(this.btnLogonBehavior, 0, 0);
            this.tblLowerButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLowerButtons.Location = new System.Drawing.Point(13, 266);
            this.tblLowerButtons.Name = "tblLowerButtons";
            this.tblLowerButtons.RowCount = 1;
            this.tblLowerButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLowerButtons.Size = new System.Drawing.Size(606, 32);
            this.tblLowerButtons.TabIndex = 4;
            // 
            // btnSync
            // 
            this.btnSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSync.Location = new System.Drawing.Point(342, 3);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(106, 26);
            this.btnSync.TabIndex = 0;
            this.btnSync.Text = "Apply to Default Lock Screen";
            this.btnSync.Translated = false;
            this.btnSync.TranslatorID = "btnSync";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Visible = false;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // btnRotateBackground
            // 
            this.btnRotateBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRotateBackground.Location = new System.Drawing.Point(175, 3);
            this.btnRotateBackground.Name = "btnRotateBackground";
            this.btnRotateBackground.Size = new System.Drawing.Size(161, 26);
            this.btnRotateBackground.TabIndex = 1;
            this.btnRotateBackground.Text = "Lock Screen Slideshow...";
            this.btnRotateBackground.Translated = false;
            this.btnRotateBackground.TranslatorID = "btnRotateBackground";
            this.btnRotateBackground.UseVisualStyleBackColor = true;
            this.btnRotateBackground.Click += new System.EventHandler(this.btnRotateBackground_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSettings.Location = new System.Drawing.Point(577, 3);
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(26, 26);
            this.btnSettings.TabIndex = 2;
            this.btnSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSettings.Translated = true;
            this.btnSettings.TranslatorID = "btnSettings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // btnLogonBehavior
            // 
            this.btnLogonBehavior.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnLogonBehavior.Location = new System.Drawing.Point(3, 3);
            this.btnLogonBehavior.Name = "btnLogonBehavior";
            this.btnLogonBehavior.Size = new System.Drawing.Size(166, 26);
            this.btnLogonBehavior.TabIndex = 3;
            this.btnLogonBehavior.Text = "Logon Behavior...";
            this.btnLogonBehavior.Translated = false;
            this.btnLogonBehavior.TranslatorID = "btnLogonBehavior";
            this.btnLogonBehavior.UseVisualStyleBackColor = true;
            this.btnLogonBehavior.Click += new System.EventHandler(this.btnLogonBehavior_Click);
            // 
            // tblLeftPane
            // 
            this.tblLeftPane.ColumnCount = 1;
            this.tblLeftPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblLeftPane.Controls.Add(this.grpLanguageTime, 0, 1);
            this.tblLeftPane.Controls.Add(this.grpBackgroundColors, 0, 0);
            this.tblLeftPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLeftPane.Location = new System.Drawing.Point(10, 5);
            this.tblLeftPane.Margin = new System.Windows.Forms.Padding(0);
            this.tblLeftPane.Name = "tblLeftPane";
            this.tblLeftPane.RowCount = 2;
            this.tblLeftPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55.55556F));
            this.tblLeftPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.44444F));
            this.tblLeftPane.Size = new System.Drawing.Size(300, 234);
            this.tblLeftPane.TabIndex = 1;
            // 
            // grpLanguageTime
            // 
            this.grpLanguageTime.Controls.Add(this.tblLanguageTime);
            this.grpLanguageTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLanguageTime.Location = new System.Drawing.Point(3, 133);
            this.grpLanguageTime.Name = "grpLanguageTime";
            this.grpLanguageTime.Padding = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.grpLanguageTime.Size = new System.Drawing.Size(294, 98);
            this.grpLanguageTime.TabIndex = 2;
            this.grpLanguageTime.TabStop = false;
            this.grpLanguageTime.Text = "Language and Time Format";
            this.grpLanguageTime.Translated = false;
            this.grpLanguageTime.TranslatorID = "grpLanguageTime";
            // 
            // tblLanguageTime
            // 
            this.tblLanguageTime.ColumnCount = 2;
            this.tblLanguageTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tblLanguageTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLanguageTime.Controls.Add(this.rbDefault24hours, 0, 2);
            this.tblLanguageTime.Controls.Add(this.rbDefault12hours, 0, 1);
            this.tblLanguageTime.Controls.Add(this.localesCombo1, 1, 1);
            this.tblLanguageTime.Controls.Add(this.lblLanguage, 1, 0);
            this.tblLanguageTime.Controls.Add(this.lblTimeFormat, 0, 0);
            this.tblLanguageTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLanguageTime.Location = new System.Drawing.Point(3, 23);
            this.tblLanguageTime.Name = "tblLanguageTime";
            this.tblLanguageTime.RowCount = 3;
            this.tblLanguageTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tblLanguageTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLanguageTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tblLanguageTime.Size = new System.Drawing.Size(288, 72);
            this.tblLanguageTime.TabIndex = 0;
            // 
            // rbDefault24hours
            // 
            this.rbDefault24hours.AutoSize = true;
            this.rbDefault24hours.Location = new System.Drawing.Point(20, 46);
            this.rbDefault24hours.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.rbDefault24hours.Name = "rbDefault24hours";
            this.rbDefault24hours.Size = new System.Drawing.Size(68, 17);
            this.rbDefault24hours.TabIndex = 10;
            this.rbDefault24hours.TabStop = true;
            this.rbDefault24hours.Text = "24 Hours";
            this.rbDefault24hours.Translated = false;
            this.rbDefault24hours.TranslatorID = "rbDefault24hours";
            this.rbDefault24hours.UseVisualStyleBackColor = true;
            this.rbDefault24hours.CheckedChanged += new System.EventHandler(this.RadioButtonEx_CheckedChanged);
            // 
            // rbDefault12hours
            // 
            this.rbDefault12hours.AutoSize = true;
            this.rbDefault12hours.Location = new System.Drawing.Point(20, 19);
            this.rbDefault12hours.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.rbDefault12hours.Name = "rbDefault12hours";
            this.rbDefault12hours.Size = new System.Drawing.Size(68, 17);
            this.rbDefault12hours.TabIndex = 9;
            this.rbDefault12hours.TabStop = true;
            this.rbDefault12hours.Text = "12 Hours";
            this.rbDefault12hours.Translated = false;
            this.rbDefault12hours.TranslatorID = "rbDefault12hours";
            this.rbDefault12hours.UseVisualStyleBackColor = true;
            this.rbDefault12hours.CheckedChanged += new System.EventHandler(this.RadioButtonEx_CheckedChanged);
            // 
            // lblLanguage
            // 
            this.lblLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLanguage.Location = new System.Drawing.Point(103, 0);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(182, 16);
            this.lblLanguage.TabIndex = 7;
            this.lblLanguage.Text = "Date Language:";
            this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLanguage.Translated = false;
            this.lblLanguage.TranslatorID = "lblLanguage";
            // 
            // lblTimeFormat
            // 
            this.lblTimeFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTimeFormat.Location = new System.Drawing.Point(3, 0);
            this.lblTimeFormat.Name = "lblTimeFormat";
            this.lblTimeFormat.Size = new System.Drawing.Size(94, 16);
            this.lblTimeFormat.TabIndex = 6;
            this.lblTimeFormat.Text = "Time Format:";
            this.lblTimeFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTimeFormat.Translated = false;
            this.lblTimeFormat.TranslatorID = "lblTimeFormat";
            // 
            // grpBackgroundColors
            // 
            this.grpBackgroundColors.Controls.Add(this.tblBGColor);
            this.grpBackgroundColors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackgroundColors.Location = new System.Drawing.Point(3, 3);
            this.grpBackgroundColors.Name = "grpBackgroundColors";
            this.grpBackgroundColors.Size = new System.Drawing.Size(294, 124);
            this.grpBackgroundColors.TabIndex = 0;
            this.grpBackgroundColors.TabStop = false;
            this.grpBackgroundColors.Text = "Background and Colors";
            this.grpBackgroundColors.Translated = false;
            this.grpBackgroundColors.TranslatorID = "grpBackgroundColors";
            // 
            // tblBGColor
            // 
            this.tblBGColor.ColumnCount = 2;
            this.tblBGColor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblBGColor.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblBGColor.Controls.Add(this.cmbMetroColors, 0, 3);
            this.tblBGColor.Controls.Add(this.lblColorSet, 0, 2);
            this.tblBGColor.Controls.Add(this.btnRestoreSeattle, 1, 1);
            this.tblBGColor.Controls.Add(this.btnChangeBackground, 0, 1);
            this.tblBGColor.Controls.Add(this.lblBackgroundImage, 0, 0);
            this.tblBGColor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblBGColor.Location = new System.Drawing.Point(3, 16);
            this.tblBGColor.Name = "tblBGColor";
            this.tblBGColor.RowCount = 4;
            this.tblBGColor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tblBGColor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tblBGColor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tblBGColor.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblBGColor.Size = new System.Drawing.Size(288, 105);
            this.tblBGColor.TabIndex = 6;
            // 
            // cmbMetroColors
            // 
            this.tblBGColor.SetColumnSpan(this.cmbMetroColors, 2);
            this.cmbMetroColors.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbMetroColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbMetroColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMetroColors.FormattingEnabled = true;
            this.cmbMetroColors.ImageList = this.imageList1;
            this.cmbMetroColors.ItemHeight = 24;
            this.cmbMetroColors.Location = new System.Drawing.Point(10, 65);
            this.cmbMetroColors.Margin = new System.Windows.Forms.Padding(10, 5, 10, 0);
            this.cmbMetroColors.Name = "cmbMetroColors";
            this.cmbMetroColors.Size = new System.Drawing.Size(268, 30);
            this.cmbMetroColors.TabIndex = 7;
            this.cmbMetroColors.Translated = false;
            this.cmbMetroColors.TranslatorID = null;
            this.cmbMetroColors.SelectedIndexChanged += new System.EventHandler(this.cmbMetroColors_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "background_01.png");
            this.imageList1.Images.SetKeyName(1, "background_02.png");
            this.imageList1.Images.SetKeyName(2, "background_03.png");
            this.imageList1.Images.SetKeyName(3, "background_04.png");
            this.imageList1.Images.SetKeyName(4, "background_05.png");
            this.imageList1.Images.SetKeyName(5, "background_06.png");
            this.imageList1.Images.SetKeyName(6, "background_07.png");
            this.imageList1.Images.SetKeyName(7, "background_08.png");
            this.imageList1.Images.SetKeyName(8, "background_09.png");
            this.imageList1.Images.SetKeyName(9, "background_10.png");
            this.imageList1.Images.SetKeyName(10, "background_11.png");
            this.imageList1.Images.SetKeyName(11, "background_12.png");
            this.imageList1.Images.SetKeyName(12, "background_13.png");
            this.imageList1.Images.SetKeyName(13, "background_14.png");
            this.imageList1.Images.SetKeyName(14, "background_15.png");
            this.imageList1.Images.SetKeyName(15, "background_16.png");
            this.imageList1.Images.SetKeyName(16, "background_17.png");
            this.imageList1.Images.SetKeyName(17, "background_18.png");
            this.imageList1.Images.SetKeyName(18, "background_19.png");
            this.imageList1.Images.SetKeyName(19, "background_20.png");
            this.imageList1.Images.SetKeyName(20, "background_21.png");
            this.imageList1.Images.SetKeyName(21, "background_22.png");
            this.imageList1.Images.SetKeyName(22, "background_23.png");
            this.imageList1.Images.SetKeyName(23, "background_24.png");
            this.imageList1.Images.SetKeyName(24, "background_25.png");
            // 
            // lblColorSet
            // 
            this.tblBGColor.SetColumnSpan(this.lblColorSet, 2);
            this.lblColorSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblColorSet.Location = new System.Drawing.Point(3, 44);
            this.lblColorSet.Name = "lblColorSet";
            this.lblColorSet.Size = new System.Drawing.Size(282, 16);
            this.lblColorSet.TabIndex = 6;
            this.lblColorSet.Text = "Color Set:";
            this.lblColorSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblColorSet.Translated = false;
            this.lblColorSet.TranslatorID = "lblColorSet";
            // 
            // btnRestoreSeattle
            // 
            this.btnRestoreSeattle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRestoreSeattle.Location = new System.Drawing.Point(154, 19);
            this.btnRestoreSeattle.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnRestoreSeattle.Name = "btnRestoreSeatle";
            this.btnRestoreSeattle.Size = new System.Drawing.Size(124, 22);
            this.btnRestoreSeattle.TabIndex = 4;
            this.btnRestoreSeattle.Text = "Use Default Image";
            this.btnRestoreSeattle.Translated = false;
            this.btnRestoreSeattle.TranslatorID = "btnRestoreSeattle";
            this.btnRestoreSeattle.UseVisualStyleBackColor = true;
            this.btnRestoreSeattle.Click += new System.EventHandler(this.btnRestoreSeattle_Click);
            // 
            // btnChangeBackground
            // 
            this.btnChangeBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnChangeBackground.Location = new System.Drawing.Point(10, 19);
            this.btnChangeBackground.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.btnChangeBackground.Name = "btnChangeBackground";
            this.btnChangeBackground.Size = new System.Drawing.Size(124, 22);
            this.btnChangeBackground.TabIndex = 3;
            this.btnChangeBackground.Text = "Change Image...";
            this.btnChangeBackground.Translated = false;
            this.btnChangeBackground.TranslatorID = "btnChangeBackground";
            this.btnChangeBackground.UseVisualStyleBackColor = true;
            this.btnChangeBackground.Click += new System.EventHandler(this.btnChangeBackground_Click);
            // 
            // lblBackgroundImage
            // 
            this.tblBGColor.SetColumnSpan(this.lblBackgroundImage, 2);
            this.lblBackgroundImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBackgroundImage.Location = new System.Drawing.Point(3, 0);
            this.lblBackgroundImage.Name = "lblBackgroundImage";
            this.lblBackgroundImage.Size = new System.Drawing.Size(282, 16);
            this.lblBackgroundImage.TabIndex = 5;
            this.lblBackgroundImage.Text = "Background Image:";
            this.lblBackgroundImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBackgroundImage.Translated = false;
            this.lblBackgroundImage.TranslatorID = "lblBackgroundImage";
            // 
            // grpLockScreenPreview
            // 
            this.grpLockScreenPreview.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpLockScreenPreview.BackgroundImage")));
            this.grpLockScreenPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.grpLockScreenPreview.Controls.Add(this.lblDatePreview);
            this.grpLockScreenPreview.Controls.Add(this.lblTimePreview);
            this.grpLockScreenPreview.Controls.Add(this.pbLockScreenBackground);
            this.grpLockScreenPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLockScreenPreview.Location = new System.Drawing.Point(313, 8);
            this.grpLockScreenPreview.Name = "grpLockScreenPreview";
            this.grpLockScreenPreview.Padding = new System.Windows.Forms.Padding(22, 21, 22, 30);
            this.grpLockScreenPreview.Size = new System.Drawing.Size(306, 228);
            this.grpLockScreenPreview.TabIndex = 2;
            this.grpLockScreenPreview.TabStop = false;
            this.grpLockScreenPreview.Text = "Preview of Changes";
            this.grpLockScreenPreview.Translated = false;
            this.grpLockScreenPreview.TranslatorID = "grpLockScreenPreview";
            // 
            // lblDatePreview
            // 
            this.lblDatePreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblDatePreview.BackColor = System.Drawing.Color.Blue;
            this.lblDatePreview.Font = new System.Drawing.Font("Segoe UI Semilight", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblDatePreview.ForeColor = System.Drawing.Color.White;
            this.lblDatePreview.Location = new System.Drawing.Point(58, 130);
            this.lblDatePreview.Name = "lblDatePreview";
            this.lblDatePreview.Size = new System.Drawing.Size(186, 22);
            this.lblDatePreview.TabIndex = 3;
            this.lblDatePreview.Text = "Date, date";
            this.lblDatePreview.Translated = true;
            this.lblDatePreview.TranslatorID = "lblTimePreview";
            // 
            // lblTimePreview
            // 
            this.lblTimePreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblTimePreview.BackColor = System.Drawing.Color.Blue;
            this.lblTimePreview.Font = new System.Drawing.Font("Segoe UI Semilight", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblTimePreview.ForeColor = System.Drawing.Color.White;
            this.lblTimePreview.Location = new System.Drawing.Point(56, 91);
            this.lblTimePreview.Name = "lblTimePreview";
            this.lblTimePreview.Size = new System.Drawing.Size(100, 30);
            this.lblTimePreview.TabIndex = 2;
            this.lblTimePreview.Text = "TIME";
            this.lblTimePreview.Translated = true;
            this.lblTimePreview.TranslatorID = "lblTimePreview";
            // 
            // pbLockScreenBackground
            // 
            this.pbLockScreenBackground.BackColor = System.Drawing.SystemColors.Control;
            this.pbLockScreenBackground.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbLockScreenBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbLockScreenBackground.Location = new System.Drawing.Point(22, 34);
            this.pbLockScreenBackground.Name = "pbLockScreenBackground";
            this.pbLockScreenBackground.Size = new System.Drawing.Size(262, 164);
            this.pbLockScreenBackground.TabIndex = 1;
            this.pbLockScreenBackground.TabStop = false;
            // 
            // lnkSync
            // 
            this.lnkSync.AutoSize = true;
            this.tblWindowLayout.SetColumnSpan(this.lnkSync, 2);
            this.lnkSync.Dock = System.Windows.Forms.DockStyle.Left;
            this.lnkSync.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lnkSync.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkSync.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(204)))));
            this.lnkSync.Location = new System.Drawing.Point(13, 239);
            this.lnkSync.Name = "lnkSync";
            this.lnkSync.Size = new System.Drawing.Size(250, 24);
            this.lnkSync.TabIndex = 5;
            this.lnkSync.TabStop = true;
            this.lnkSync.Text = "Apply customizations to the default Lock Screen";
            this.lnkSync.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkSync.Translated = false;
            this.lnkSync.TranslatorID = "lnkSync";
            this.lnkSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // winaeroStatusBar1
            // 
            this.winaeroStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.winaeroStatusBar1.Location = new System.Drawing.Point(0, 301);
            this.winaeroStatusBar1.Name = "winaeroStatusBar1";
            this.winaeroStatusBar1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.winaeroStatusBar1.Size = new System.Drawing.Size(632, 24);
            this.winaeroStatusBar1.SizingGrip = false;
            this.winaeroStatusBar1.TabIndex = 1;
            // 
            // localesCombo1
            // 
            this.localesCombo1.Dock = System.Windows.Forms.DockStyle.Top;
            this.localesCombo1.Location = new System.Drawing.Point(103, 19);
            this.localesCombo1.Name = "localesCombo1";
            this.tblLanguageTime.SetRowSpan(this.localesCombo1, 2);
            this.localesCombo1.SelectedLocale = "af";
            this.localesCombo1.Size = new System.Drawing.Size(182, 22);
            this.localesCombo1.TabIndex = 8;
            this.localesCombo1.SelectedIndexChanged += new System.EventHandler(this.localesCombo1_SelectedIndexChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(632, 325);
            this.Controls.Add(this.tblWindowLayout);
            this.Controls.Add(this.winaeroStatusBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainForm";
            this.Translated = true;
            this.TranslatorID = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.tblWindowLayout.ResumeLayout(false);
            this.tblWindowLayout.PerformLayout();
            this.tblLowerButtons.ResumeLayout(false);
            this.tblLeftPane.ResumeLayout(false);
            this.grpLanguageTime.ResumeLayout(false);
            this.tblLanguageTime.ResumeLayout(false);
            this.tblLanguageTime.PerformLayout();
            this.grpBackgroundColors.ResumeLayout(false);
            this.tblBGColor.ResumeLayout(false);
            this.grpLockScreenPreview.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLockScreenBackground)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblWindowLayout;
        private WinaeroControls.WinaeroStatusBar winaeroStatusBar1;
        private System.Windows.Forms.TableLayoutPanel tblLeftPane;
        private WinaeroControls.GroupBoxEx grpBackgroundColors;
        private WinaeroControls.GroupBoxEx grpLanguageTime;
        private System.Windows.Forms.TableLayoutPanel tblBGColor;
        private WinaeroControls.ButtonEx btnRestoreSeattle;
        private WinaeroControls.ButtonEx btnChangeBackground;
        private WinaeroControls.GroupBoxEx grpLockScreenPreview;
        private System.Windows.Forms.PictureBox pbLockScreenBackground;
        private WinaeroControls.LabelEx lblBackgroundImage;
        private WinaeroControls.LabelEx lblColorSet;
        private WinaeroControls.ColorComboBox cmbMetroColors;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TableLayoutPanel tblLanguageTime;
        private WinaeroControls.LabelEx lblTimeFormat;
        private WinaeroControls.LabelEx lblLanguage;
        private LocalesCombo localesCombo1;
        private WinaeroControls.RadioButtonEx rbDefault24hours;
        private WinaeroControls.RadioButtonEx rbDefault12hours;
        private WinaeroControls.LabelEx lblDatePreview;
        private WinaeroControls.LabelEx lblTimePreview;
        private System.Windows.Forms.TableLayoutPanel tblLowerButtons;
        private WinaeroControls.ButtonEx btnSync;
        private WinaeroControls.ButtonEx btnRotateBackground;
        private WinaeroControls.ButtonEx btnSettings;
        private WinaeroControls.ButtonEx btnLogonBehavior;
        private WinaeroControls.LinkLabelEx lnkSync;
    }
}
