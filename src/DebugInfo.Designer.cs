namespace DranoLor
{
    partial class DebugInfo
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btClear = new System.Windows.Forms.Button();
            this.cbHEX = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.btExt = new System.Windows.Forms.Button();
            this.richtbDebug = new System.Windows.Forms.RichTextBox();
            this.tbSelectText = new System.Windows.Forms.TextBox();
            this.lbOutInfoLen = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btClear
            // 
            this.btClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btClear.Location = new System.Drawing.Point(310, 6);
            this.btClear.Name = "btClear";
            this.btClear.Size = new System.Drawing.Size(75, 23);
            this.btClear.TabIndex = 1;
            this.btClear.Text = "清空";
            this.btClear.UseVisualStyleBackColor = true;
            this.btClear.Click += new System.EventHandler(this.btClear_Click);
            // 
            // cbHEX
            // 
            this.cbHEX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbHEX.AutoSize = true;
            this.cbHEX.Location = new System.Drawing.Point(226, 12);
            this.cbHEX.Name = "cbHEX";
            this.cbHEX.Size = new System.Drawing.Size(72, 16);
            this.cbHEX.TabIndex = 2;
            this.cbHEX.Text = "十六进制";
            this.cbHEX.UseVisualStyleBackColor = true;
            this.cbHEX.CheckedChanged += new System.EventHandler(this.cbHEX_CheckedChanged);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "正常";
            // 
            // btExt
            // 
            this.btExt.Location = new System.Drawing.Point(70, 6);
            this.btExt.Name = "btExt";
            this.btExt.Size = new System.Drawing.Size(55, 23);
            this.btExt.TabIndex = 4;
            this.btExt.Text = "扩展";
            this.btExt.UseVisualStyleBackColor = true;
            this.btExt.Click += new System.EventHandler(this.btExt_Click);
            // 
            // richtbDebug
            // 
            this.richtbDebug.BackColor = System.Drawing.SystemColors.Window;
            this.richtbDebug.Location = new System.Drawing.Point(-1, 35);
            this.richtbDebug.MaxLength = 1048576;
            this.richtbDebug.Name = "richtbDebug";
            this.richtbDebug.ReadOnly = true;
            this.richtbDebug.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richtbDebug.Size = new System.Drawing.Size(344, 636);
            this.richtbDebug.TabIndex = 5;
            this.richtbDebug.Text = "";
            this.richtbDebug.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.richtbDebug_MouseDoubleClick);
            // 
            // tbSelectText
            // 
            this.tbSelectText.Location = new System.Drawing.Point(349, 35);
            this.tbSelectText.Multiline = true;
            this.tbSelectText.Name = "tbSelectText";
            this.tbSelectText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbSelectText.Size = new System.Drawing.Size(302, 636);
            this.tbSelectText.TabIndex = 6;
            // 
            // lbOutInfoLen
            // 
            this.lbOutInfoLen.AutoSize = true;
            this.lbOutInfoLen.Location = new System.Drawing.Point(160, 16);
            this.lbOutInfoLen.Name = "lbOutInfoLen";
            this.lbOutInfoLen.Size = new System.Drawing.Size(41, 12);
            this.lbOutInfoLen.TabIndex = 7;
            this.lbOutInfoLen.Text = "000000";
            // 
            // DebugInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 571);
            this.Controls.Add(this.lbOutInfoLen);
            this.Controls.Add(this.tbSelectText);
            this.Controls.Add(this.richtbDebug);
            this.Controls.Add(this.btExt);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbHEX);
            this.Controls.Add(this.btClear);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "DebugInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DebugInfo";
            this.SizeChanged += new System.EventHandler(this.DebugInfo_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btClear;
        private System.Windows.Forms.CheckBox cbHEX;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btExt;
        private System.Windows.Forms.RichTextBox richtbDebug;
        private System.Windows.Forms.TextBox tbSelectText;
        private System.Windows.Forms.Label lbOutInfoLen;
    }
}
