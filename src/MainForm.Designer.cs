namespace FontTex1Bit
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SaveButton = new System.Windows.Forms.Button();
            this.SaveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.FontHeightTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TextFileTextBox = new System.Windows.Forms.TextBox();
            this.TexSizeComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.FamilyNameLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.FaceCountLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.StyleNameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(98, 231);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(167, 35);
            this.SaveButton.TabIndex = 0;
            this.SaveButton.Text = "保存";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // SaveFileDialog
            // 
            this.SaveFileDialog.DefaultExt = "png";
            this.SaveFileDialog.Filter = "PNGファイル|*.png";
            this.SaveFileDialog.Title = "保存する画像ファイル名を入力してください";
            // 
            // FontHeightTextBox
            // 
            this.FontHeightTextBox.Location = new System.Drawing.Point(41, 91);
            this.FontHeightTextBox.Name = "FontHeightTextBox";
            this.FontHeightTextBox.Size = new System.Drawing.Size(138, 19);
            this.FontHeightTextBox.TabIndex = 1;
            this.FontHeightTextBox.Text = "62";
            this.FontHeightTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "文字高さ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "グリフテキストファイル名";
            // 
            // TextFileTextBox
            // 
            this.TextFileTextBox.Location = new System.Drawing.Point(41, 129);
            this.TextFileTextBox.Name = "TextFileTextBox";
            this.TextFileTextBox.ReadOnly = true;
            this.TextFileTextBox.Size = new System.Drawing.Size(136, 19);
            this.TextFileTextBox.TabIndex = 4;
            // 
            // TexSizeComboBox
            // 
            this.TexSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TexSizeComboBox.FormattingEnabled = true;
            this.TexSizeComboBox.Items.AddRange(new object[] {
            "64",
            "128",
            "256",
            "512",
            "1024",
            "2048",
            "4096"});
            this.TexSizeComboBox.Location = new System.Drawing.Point(41, 166);
            this.TexSizeComboBox.Name = "TexSizeComboBox";
            this.TexSizeComboBox.Size = new System.Drawing.Size(136, 20);
            this.TexSizeComboBox.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 151);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "テクスチャサイズ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "ファミリー名 : ";
            // 
            // FamilyNameLabel
            // 
            this.FamilyNameLabel.AutoSize = true;
            this.FamilyNameLabel.Location = new System.Drawing.Point(85, 9);
            this.FamilyNameLabel.Name = "FamilyNameLabel";
            this.FamilyNameLabel.Size = new System.Drawing.Size(40, 12);
            this.FamilyNameLabel.TabIndex = 8;
            this.FamilyNameLabel.Text = "Unload";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "フェイス数 : ";
            // 
            // FaceCountLabel
            // 
            this.FaceCountLabel.AutoSize = true;
            this.FaceCountLabel.Location = new System.Drawing.Point(85, 27);
            this.FaceCountLabel.Name = "FaceCountLabel";
            this.FaceCountLabel.Size = new System.Drawing.Size(11, 12);
            this.FaceCountLabel.TabIndex = 10;
            this.FaceCountLabel.Text = "0";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(10, 50);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "スタイル名 : ";
            // 
            // StyleNameLabel
            // 
            this.StyleNameLabel.AutoSize = true;
            this.StyleNameLabel.Location = new System.Drawing.Point(85, 50);
            this.StyleNameLabel.Name = "StyleNameLabel";
            this.StyleNameLabel.Size = new System.Drawing.Size(40, 12);
            this.StyleNameLabel.TabIndex = 12;
            this.StyleNameLabel.Text = "Unload";
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(277, 278);
            this.Controls.Add(this.StyleNameLabel);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.FaceCountLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.FamilyNameLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TexSizeComboBox);
            this.Controls.Add(this.TextFileTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.FontHeightTextBox);
            this.Controls.Add(this.SaveButton);
            this.Name = "MainForm";
            this.Text = "Font Texture 1Bit";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.SaveFileDialog SaveFileDialog;
        private System.Windows.Forms.TextBox FontHeightTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TextFileTextBox;
        private System.Windows.Forms.ComboBox TexSizeComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label FamilyNameLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label FaceCountLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label StyleNameLabel;
    }
}
