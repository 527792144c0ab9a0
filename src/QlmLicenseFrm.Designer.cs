namespace QlmControlSample
{
    partial class QlmLicenseFrm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.TextBox txtActivationKey;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.RadioButton radEvaluation;
        private System.Windows.Forms.RadioButton radOnline;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictActivationKey;
        private System.Windows.Forms.ImageList imgList16;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pictStatus;
        private System.Windows.Forms.ImageList imgList32;
        private System.Windows.Forms.PictureBox pictLogo;
        private System.Windows.Forms.Label lblLogoText;
        private System.Windows.Forms.RadioButton radPurchase;
        private System.Windows.Forms.GroupBox groupBox1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QlmLicenseFrm));
            this.btnActivate = new System.Windows.Forms.Button();
            this.txtActivationKey = new System.Windows.Forms.TextBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.radOnline = new System.Windows.Forms.RadioButton();
            this.radEvaluation = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pictActivationKey = new System.Windows.Forms.PictureBox();
            this.imgList16 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictStatus = new System.Windows.Forms.PictureBox();
            this.pictLogo = new System.Windows.Forms.PictureBox();
            this.lblLogoText = new System.Windows.Forms.Label();
            this.imgList32 = new System.Windows.Forms.ImageList(this.components);
            this.radPurchase = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictActivationKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnActivate
            // 
            resources.ApplyResources(this.btnActivate, "btnActivate");
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // txtActivationKey
            // 
            resources.ApplyResources(this.txtActivationKey, "txtActivationKey");
            this.txtActivationKey.Name = "txtActivationKey";
            this.txtActivationKey.TextChanged += new System.EventHandler(this.txtActivationKey_TextChanged);
            // 
            // lblResult
            // 
            resources.ApplyResources(this.lblResult, "lblResult");
            this.lblResult.Name = "lblResult";
            // 
            // radOnline
            // 
            this.radOnline.Checked = true;
            resources.ApplyResources(this.radOnline, "radOnline");
            this.radOnline.Name = "radOnline";
            this.radOnline.TabStop = true;
            this.radOnline.UseVisualStyleBackColor = true;
            this.radOnline.CheckedChanged += new System.EventHandler(this.radOnline_CheckedChanged);
            // 
            // radEvaluation
            // 
            resources.ApplyResources(this.radEvaluation, "radEvaluation");
            this.radEvaluation.Name = "radEvaluation";
            this.radEvaluation.UseVisualStyleBackColor = true;
            this.radEvaluation.CheckedChanged += new System.EventHandler(this.radEvaluation_CheckedChanged);
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // pictActivationKey
            // 
            resources.ApplyResources(this.pictActivationKey, "pictActivationKey");
            this.pictActivationKey.Name = "pictActivationKey";
            this.pictActivationKey.TabStop = false;
            this.toolTip1.SetToolTip(this.pictActivationKey, resources.GetString("pictActivationKey.ToolTip"));
            // 
            // imgList16
            // 
            this.imgList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList16.ImageStream")));
            this.imgList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList16.Images.SetKeyName(0, "certificate.png");
            this.imgList16.Images.SetKeyName(1, "certificate_add.png");
            this.imgList16.Images.SetKeyName(2, "certificate_broken.png");
            this.imgList16.Images.SetKeyName(3, "certificate_delete.png");
            this.imgList16.Images.SetKeyName(4, "certificate_error.png");
            this.imgList16.Images.SetKeyName(5, "certificate_information.png");
            this.imgList16.Images.SetKeyName(6, "certificate_new.png");
            this.imgList16.Images.SetKeyName(7, "certificate_ok.png");
            this.imgList16.Images.SetKeyName(8, "certificate_preferences.png");
            this.imgList16.Images.SetKeyName(9, "certificate_refresh.png");
            this.imgList16.Images.SetKeyName(10, "certificate_view.png");
            this.imgList16.Images.SetKeyName(11, "certificate_warning.png");
            // 
            // pictStatus
            // 
            resources.ApplyResources(this.pictStatus, "pictStatus");
            this.pictStatus.Name = "pictStatus";
            this.pictStatus.TabStop = false;
            // 
            // pictLogo
            // 
            resources.ApplyResources(this.pictLogo, "pictLogo");
            this.pictLogo.Image = global::QlmControlSample.Resources.id_card;
            this.pictLogo.Name = "pictLogo";
            this.pictLogo.TabStop = false;
            // 
            // lblLogoText
            // 
            resources.ApplyResources(this.lblLogoText, "lblLogoText");
            this.lblLogoText.ForeColor = System.Drawing.Color.Black;
            this.lblLogoText.Name = "lblLogoText";
            // 
            // imgList32
            // 
            this.imgList32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList32.ImageStream")));
            this.imgList32.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList32.Images.SetKeyName(0, "certificate.ico");
            this.imgList32.Images.SetKeyName(1, "certificate_add.ico");
            this.imgList32.Images.SetKeyName(2, "certificate_broken.ico");
            this.imgList32.Images.SetKeyName(3, "certificate_delete.ico");
            this.imgList32.Images.SetKeyName(4, "certificate_error.ico");
            this.imgList32.Images.SetKeyName(5, "certificate_information.ico");
            this.imgList32.Images.SetKeyName(6, "certificate_new.ico");
            this.imgList32.Images.SetKeyName(7, "certificate_ok.ico");
            this.imgList32.Images.SetKeyName(8, "certificate_preferences.ico");
            this.imgList32.Images.SetKeyName(9, "certificate_refresh.ico");
            this.imgList32.Images.SetKeyName(10, "certificate_view.ico");
            this.imgList32.Images.SetKeyName(11, "certificate_warning.ico");
            // 
            // radPurchase
            // 
            resources.ApplyResources(this.radPurchase, "radPurchase");
            this.radPurchase.Name = "radPurchase";
            this.radPurchase.UseVisualStyleBackColor = true;
            this.radPurchase.CheckedChanged += new System.EventHandler(this.radPurchase_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radEvaluation);
            this.groupBox1.Controls.Add(this.radOnline);
            this.groupBox1.Controls.Add(this.pictActivationKey);
            this.groupBox1.Controls.Add(this.radPurchase);
            this.groupBox1.Controls.Add(this.txtActivationKey);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // QlmLicenseFrm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pictStatus);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.lblResult);
            this.Name = "QlmLicenseFrm";
            this.Load += new System.EventHandler(this.QlmLicenseFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictActivationKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictLogo)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
