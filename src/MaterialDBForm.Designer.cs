namespace TorreMex
{
    partial class MaterialDBForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container when the form is disposed explicitly,
            // then lets the base class release the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.EngraverCombo = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cbPoint = new System.Windows.Forms.ComboBox();
            this.cbFont = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbPrintText = new System.Windows.Forms.TextBox();
            this.PrintButton = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.MaterialThicknessTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.MaterialTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.TestEngraverButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.LaserCombo = new System.Windows.Forms.ComboBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.LaserCombo);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.EngraverCombo);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.cbPoint);
            this.groupBox2.Controls.Add(this.cbFont);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.tbPrintText);
            this.groupBox2.Controls.Add(this.PrintButton);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.MaterialThicknessTextBox);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.MaterialTextBox);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.TestEngraverButton);
            this.groupBox2.Location = new System.Drawing.Point(24, 26);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(298, 339);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Material DB Test";
            // 
            // EngraverCombo
            // 
            this.EngraverCombo.FormattingEnabled = true;
            this.EngraverCombo.Location = new System.Drawing.Point(16, 83);
            this.EngraverCombo.Name = "EngraverCombo";
            this.EngraverCombo.Size = new System.Drawing.Size(168, 21);
            this.EngraverCombo.TabIndex = 50;
            this.EngraverCombo.SelectedIndexChanged += new System.EventHandler(this.EngraverCombo_SelectedIndexChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(157, 188);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(27, 13);
            this.label12.TabIndex = 49;
            this.label12.Text = "Size";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(157, 164);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(28, 13);
            this.label11.TabIndex = 48;
            this.label11.Text = "Font";
            // 
            // cbPoint
            // 
            this.cbPoint.FormattingEnabled = true;
            this.cbPoint.Location = new System.Drawing.Point(201, 185);
            this.cbPoint.Name = "cbPoint";
            this.cbPoint.Size = new System.Drawing.Size(80, 21);
            this.cbPoint.TabIndex = 47;
            // 
            // cbFont
            // 
            this.cbFont.FormattingEnabled = true;
            this.cbFont.Location = new System.Drawing.Point(201, 158);
            this.cbFont.Name = "cbFont";
            this.cbFont.Size = new System.Drawing.Size(80, 21);
            this.cbFont.TabIndex = 46;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 211);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 13);
            this.label5.TabIndex = 45;
            this.label5.Text = "Text to Print";
            // 
            // tbPrintText
            // 
            this.tbPrintText.Location = new System.Drawing.Point(16, 227);
            this.tbPrintText.Multiline = true;
            this.tbPrintText.Name = "tbPrintText";
            this.tbPrintText.Size = new System.Drawing.Size(265, 80);
            this.tbPrintText.TabIndex = 37;
            // 
            // PrintButton
            // 
            this.PrintButton.Location = new System.Drawing.Point(16, 158);
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.Size = new System.Drawing.Size(132, 30);
            this.PrintButton.TabIndex = 35;
            this.PrintButton.Text = "Test Print";
            this.PrintButton.UseVisualStyleBackColor = true;
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(157, 108);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(82, 13);
            this.label8.TabIndex = 34;
            this.label8.Text = "Thickness (mils)";
            // 
            // MaterialThicknessTextBox
            // 
            this.MaterialThicknessTextBox.Location = new System.Drawing.Point(160, 124);
            this.MaterialThicknessTextBox.Name = "MaterialThicknessTextBox";
            this.MaterialThicknessTextBox.Size = new System.Drawing.Size(108, 20);
            this.MaterialThicknessTextBox.TabIndex = 33;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 108);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 13);
            this.label7.TabIndex = 32;
            this.label7.Text = "Material ID";
            // 
            // MaterialTextBox
            // 
            this.MaterialTextBox.Location = new System.Drawing.Point(16, 124);
            this.MaterialTextBox.Name = "MaterialTextBox";
            this.MaterialTextBox.Size = new System.Drawing.Size(132, 20);
            this.MaterialTextBox.TabIndex = 31;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 30;
            this.label6.Text = "Engraver ";
            // 
            // TestEngraverButton
            // 
            this.TestEngraverButton.Location = new System.Drawing.Point(16, 32);
            this.TestEngraverButton.Name = "TestEngraverButton";
            this.TestEngraverButton.Size = new System.Drawing.Size(118, 30);
            this.TestEngraverButton.TabIndex = 36;
            this.TestEngraverButton.Text = "Test Engraver Setup";
            this.TestEngraverButton.UseVisualStyleBackColor = true;
            this.TestEngraverButton.Click += new System.EventHandler(this.TestEngraverButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(198, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Laser";
            // 
            // LaserCombo
            // 
            this.LaserCombo.FormattingEnabled = true;
            this.LaserCombo.Location = new System.Drawing.Point(201, 83);
            this.LaserCombo.Name = "LaserCombo";
            this.LaserCombo.Size = new System.Drawing.Size(80, 21);
            this.LaserCombo.TabIndex = 52;
            // 
            // MaterialDBForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 387);
            this.Controls.Add(this.groupBox2);
            this.Name = "MaterialDBForm";
            this.Text = "Material Database";
            this.Load += new System.EventHandler(this.MaterialDBForm_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox EngraverCombo;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cbPoint;
        private System.Windows.Forms.ComboBox cbFont;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbPrintText;
        private System.Windows.Forms.Button PrintButton;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox MaterialThicknessTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox MaterialTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button TestEngraverButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox LaserCombo;
    }
}
