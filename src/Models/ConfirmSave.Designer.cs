namespace VellaVan.Models
{
    partial class ConfirmSave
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
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnSecond = new System.Windows.Forms.Button();
            this.btnThird = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(420, 150);
            this.lblMessage.TabIndex = 3;
            // 
            // btnFirst
            // 
            this.btnFirst.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnFirst.Location = new System.Drawing.Point(105, 172);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(100, 27);
            this.btnFirst.TabIndex = 0;
            // 
            // btnSecond
            // 
            this.btnSecond.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnSecond.Location = new System.Drawing.Point(218, 172);
            this.btnSecond.Name = "btnSecond";
            this.btnSecond.Size = new System.Drawing.Size(100, 27);
            this.btnSecond.TabIndex = 1;
            // 
            // btnThird
            // 
            this.btnThird.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnThird.Location = new System.Drawing.Point(331, 172);
            this.btnThird.Name = "btnThird";
            this.btnThird.Size = new System.Drawing.Size(100, 27);
            this.btnThird.TabIndex = 2;
            // 
            // ConfirmSave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnThird;
            this.ClientSize = new System.Drawing.Size(444, 211);
            this.Controls.Add(this.btnThird);
            this.Controls.Add(this.btnSecond);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmSave";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Emails saved before";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnSecond;
        private System.Windows.Forms.Button btnThird;
    }
}
