namespace dortavel.geodesy.geosuite.transformer.reframe
{
	partial class InteractiveWindow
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
			this.grpInput = new System.Windows.Forms.GroupBox();
			this.lblFramePlaIn = new System.Windows.Forms.Label();
			this.cboInPlaFrame = new System.Windows.Forms.ComboBox();
			this.lblFormatPlaIn = new System.Windows.Forms.Label();
			this.cboInPlaFormat = new System.Windows.Forms.ComboBox();
			this.lblFrameAltIn = new System.Windows.Forms.Label();
			this.cboInAltFrame = new System.Windows.Forms.ComboBox();
			this.lblEastIn = new System.Windows.Forms.Label();
			this.txtEastIn = new System.Windows.Forms.TextBox();
			this.lblNorthIn = new System.Windows.Forms.Label();
			this.txtNorthIn = new System.Windows.Forms.TextBox();
			this.lblHeightIn = new System.Windows.Forms.Label();
			this.txtHeightIn = new System.Windows.Forms.TextBox();
			this.btnCopyIn = new System.Windows.Forms.Button();
			this.grpOutput = new System.Windows.Forms.GroupBox();
			this.lblFramePlaOut = new System.Windows.Forms.Label();
			this.cboOutPlaFrame = new System.Windows.Forms.ComboBox();
			this.lblFormatPlaOut = new System.Windows.Forms.Label();
			this.cboOutPlaFormat = new System.Windows.Forms.ComboBox();
			this.lblFrameAltOut = new System.Windows.Forms.Label();
			this.cboOutAltFrame = new System.Windows.Forms.ComboBox();
			this.lblEastOut = new System.Windows.Forms.Label();
			this.txtEastOut = new System.Windows.Forms.TextBox();
			this.lblNorthOut = new System.Windows.Forms.Label();
			this.txtNorthOut = new System.Windows.Forms.TextBox();
			this.lblHeightOut = new System.Windows.Forms.Label();
			this.txtHeightOut = new System.Windows.Forms.TextBox();
			this.btnCopyOut = new System.Windows.Forms.Button();
			this.btnPermuteInOut = new System.Windows.Forms.Button();
			this.lblMessage = new System.Windows.Forms.Label();
			this.grpInput.SuspendLayout();
			this.grpOutput.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpOutput
			// 
			this.grpOutput.Controls.Add(this.lblFramePlaOut);
			this.grpOutput.Controls.Add(this.cboOutPlaFrame);
			this.grpOutput.Controls.Add(this.lblFormatPlaOut);
			this.grpOutput.Controls.Add(this.cboOutPlaFormat);
			this.grpOutput.Controls.Add(this.lblFrameAltOut);
			this.grpOutput.Controls.Add(this.cboOutAltFrame);
			this.grpOutput.Controls.Add(this.lblEastOut);
			this.grpOutput.Controls.Add(this.txtEastOut);
			this.grpOutput.Controls.Add(this.lblNorthOut);
			this.grpOutput.Controls.Add(this.txtNorthOut);
			this.grpOutput.Controls.Add(this.lblHeightOut);
			this.grpOutput.Controls.Add(this.txtHeightOut);
			this.grpOutput.Controls.Add(this.btnCopyOut);
			this.grpOutput.Location = new System.Drawing.Point(316, 8);
			this.grpOutput.Name = "grpOutput";
			this.grpOutput.Size = new System.Drawing.Size(296, 232);
			this.grpOutput.TabStop = false;
			this.grpOutput.Text = "Output";
			// 
			// grpInput
			// 
			this.grpInput.Controls.Add(this.lblFramePlaIn);
			this.grpInput.Controls.Add(this.cboInPlaFrame);
			this.grpInput.Controls.Add(this.lblFormatPlaIn);
			this.grpInput.Controls.Add(this.cboInPlaFormat);
			this.grpInput.Controls.Add(this.lblFrameAltIn);
			this.grpInput.Controls.Add(this.cboInAltFrame);
			this.grpInput.Controls.Add(this.lblEastIn);
			this.grpInput.Controls.Add(this.txtEastIn);
			this.grpInput.Controls.Add(this.lblNorthIn);
			this.grpInput.Controls.Add(this.txtNorthIn);
			this.grpInput.Controls.Add(this.lblHeightIn);
			this.grpInput.Controls.Add(this.txtHeightIn);
			this.grpInput.Controls.Add(this.btnCopyIn);
			this.grpInput.Location = new System.Drawing.Point(8, 8);
			this.grpInput.Name = "grpInput";
			this.grpInput.Size = new System.Drawing.Size(296, 232);
			this.grpInput.TabStop = false;
			this.grpInput.Text = "Input";
			// 
			// lblFramePlaIn
			// 
			this.lblFramePlaIn.AutoSize = true;
			this.lblFramePlaIn.Location = new System.Drawing.Point(10, 27);
			this.lblFramePlaIn.Name = "lblFramePlaIn";
			this.lblFramePlaIn.Text = "Planimetric frame:";
			// 
			// cboInPlaFrame
			// 
			this.cboInPlaFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInPlaFrame.SelectedIndexChanged += new System.EventHandler(this.cboPlaFrame_SelectedIndexChanged);
			this.cboInPlaFrame.Location = new System.Drawing.Point(110, 24);
			this.cboInPlaFrame.Name = "cboInPlaFrame";
			this.cboInPlaFrame.Size = new System.Drawing.Size(176, 21);
			this.cboInPlaFrame.TabIndex = 1;
			// 
			// lblFormatPlaIn
			// 
			this.lblFormatPlaIn.AutoSize = true;
			this.lblFormatPlaIn.Location = new System.Drawing.Point(10, 55);
			this.lblFormatPlaIn.Name = "lblFormatPlaIn";
			this.lblFormatPlaIn.Text = "Format:";
			// 
			// cboInPlaFormat
			// 
			this.cboInPlaFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInPlaFormat.SelectedIndexChanged += new System.EventHandler(this.Compute);
			this.cboInPlaFormat.Location = new System.Drawing.Point(110, 52);
			this.cboInPlaFormat.Name = "cboInPlaFormat";
			this.cboInPlaFormat.Size = new System.Drawing.Size(176, 21);
			this.cboInPlaFormat.TabIndex = 2;
			// 
			// lblFrameAltIn
			// 
			this.lblFrameAltIn.AutoSize = true;
			this.lblFrameAltIn.Location = new System.Drawing.Point(10, 83);
			this.lblFrameAltIn.Name = "lblFrameAltIn";
			this.lblFrameAltIn.Text = "Height frame:";
			// 
			// cboInAltFrame
			// 
			this.cboInAltFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboInAltFrame.SelectedIndexChanged += new System.EventHandler(this.Compute);
			this.cboInAltFrame.Location = new System.Drawing.Point(110, 80);
			this.cboInAltFrame.Name = "cboInAltFrame";
			this.cboInAltFrame.Size = new System.Drawing.Size(176, 21);
			this.cboInAltFrame.TabIndex = 3;
			// 
			// lblEastIn
			// 
			this.lblEastIn.AutoSize = true;
			this.lblEastIn.Location = new System.Drawing.Point(10, 119);
			this.lblEastIn.Name = "lblEastIn";
			this.lblEastIn.Text = "East [m]:";
			// 
			// txtEastIn
			// 
			this.txtEastIn.TextChanged += new System.EventHandler(this.Compute);
			this.txtEastIn.Location = new System.Drawing.Point(110, 116);
			this.txtEastIn.Name = "txtEastIn";
			this.txtEastIn.Size = new System.Drawing.Size(176, 21);
			this.txtEastIn.TabIndex = 4;
			// 
			// lblNorthIn
			// 
			this.lblNorthIn.AutoSize = true;
			this.lblNorthIn.Location = new System.Drawing.Point(10, 147);
			this.lblNorthIn.Name = "lblNorthIn";
			this.lblNorthIn.Text = "North [m]:";
			// 
			// txtNorthIn
			// 
			this.txtNorthIn.TextChanged += new System.EventHandler(this.Compute);
			this.txtNorthIn.Location = new System.Drawing.Point(110, 144);
			this.txtNorthIn.Name = "txtNorthIn";
			this.txtNorthIn.Size = new System.Drawing.Size(176, 21);
			this.txtNorthIn.TabIndex = 5;
			// 
			// lblHeightIn
			// 
			this.lblHeightIn.AutoSize = true;
			this.lblHeightIn.Location = new System.Drawing.Point(10, 175);
			this.lblHeightIn.Name = "lblHeightIn";
			this.lblHeightIn.Text = "Height [m]:";
			// 
			// txtHeightIn
			// 
			this.txtHeightIn.TextChanged += new System.EventHandler(this.Compute);
			this.txtHeightIn.Location = new System.Drawing.Point(110, 172);
			this.txtHeightIn.Name = "txtHeightIn";
			this.txtHeightIn.Size = new System.Drawing.Size(176, 21);
			this.txtHeightIn.TabIndex = 6;
			// 
			// btnCopyIn
			// 
			this.btnCopyIn.Location = new System.Drawing.Point(110, 198);
			this.btnCopyIn.Name = "btnCopyIn";
			this.btnCopyIn.Size = new System.Drawing.Size(176, 23);
			this.btnCopyIn.TabIndex = 7;
			this.btnCopyIn.Text = "Copy";
			this.btnCopyIn.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// lblFramePlaOut
			// 
			this.lblFramePlaOut.AutoSize = true;
			this.lblFramePlaOut.Location = new System.Drawing.Point(10, 27);
			this.lblFramePlaOut.Name = "lblFramePlaOut";
			this.lblFramePlaOut.Text = "Planimetric frame:";
			// 
			// cboOutPlaFrame
			// 
			this.cboOutPlaFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOutPlaFrame.SelectedIndexChanged += new System.EventHandler(this.cboPlaFrame_SelectedIndexChanged);
			this.cboOutPlaFrame.Location = new System.Drawing.Point(110, 24);
			this.cboOutPlaFrame.Name = "cboOutPlaFrame";
			this.cboOutPlaFrame.Size = new System.Drawing.Size(176, 21);
			this.cboOutPlaFrame.TabIndex = 8;
			// 
			// lblFormatPlaOut
			// 
			this.lblFormatPlaOut.AutoSize = true;
			this.lblFormatPlaOut.Location = new System.Drawing.Point(10, 55);
			this.lblFormatPlaOut.Name = "lblFormatPlaOut";
			this.lblFormatPlaOut.Text = "Format:";
			// 
			// cboOutPlaFormat
			// 
			this.cboOutPlaFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOutPlaFormat.SelectedIndexChanged += new System.EventHandler(this.Compute);
			this.cboOutPlaFormat.Location = new System.Drawing.Point(110, 52);
			this.cboOutPlaFormat.Name = "cboOutPlaFormat";
			this.cboOutPlaFormat.Size = new System.Drawing.Size(176, 21);
			this.cboOutPlaFormat.TabIndex = 9;
			// 
			// lblFrameAltOut
			// 
			this.lblFrameAltOut.AutoSize = true;
			this.lblFrameAltOut.Location = new System.Drawing.Point(10, 83);
			this.lblFrameAltOut.Name = "lblFrameAltOut";
			this.lblFrameAltOut.Text = "Height frame:";
			// 
			// cboOutAltFrame
			// 
			this.cboOutAltFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOutAltFrame.SelectedIndexChanged += new System.EventHandler(this.Compute);
			this.cboOutAltFrame.Location = new System.Drawing.Point(110, 80);
			this.cboOutAltFrame.Name = "cboOutAltFrame";
			this.cboOutAltFrame.Size = new System.Drawing.Size(176, 21);
			this.cboOutAltFrame.TabIndex = 10;
			// 
			// lblEastOut
			// 
			this.lblEastOut.AutoSize = true;
			this.lblEastOut.Location = new System.Drawing.Point(10, 119);
			this.lblEastOut.Name = "lblEastOut";
			this.lblEastOut.Text = "East [m]:";
			// 
			// txtEastOut
			// 
			this.txtEastOut.ReadOnly = true;
			this.txtEastOut.Location = new System.Drawing.Point(110, 116);
			this.txtEastOut.Name = "txtEastOut";
			this.txtEastOut.Size = new System.Drawing.Size(176, 21);
			this.txtEastOut.TabIndex = 11;
			// 
			// lblNorthOut
			// 
			this.lblNorthOut.AutoSize = true;
			this.lblNorthOut.Location = new System.Drawing.Point(10, 147);
			this.lblNorthOut.Name = "lblNorthOut";
			this.lblNorthOut.Text = "North [m]:";
			// 
			// txtNorthOut
			// 
			this.txtNorthOut.ReadOnly = true;
			this.txtNorthOut.Location = new System.Drawing.Point(110, 144);
			this.txtNorthOut.Name = "txtNorthOut";
			this.txtNorthOut.Size = new System.Drawing.Size(176, 21);
			this.txtNorthOut.TabIndex = 12;
			// 
			// lblHeightOut
			// 
			this.lblHeightOut.AutoSize = true;
			this.lblHeightOut.Location = new System.Drawing.Point(10, 175);
			this.lblHeightOut.Name = "lblHeightOut";
			this.lblHeightOut.Text = "Height [m]:";
			// 
			// txtHeightOut
			// 
			this.txtHeightOut.ReadOnly = true;
			this.txtHeightOut.Location = new System.Drawing.Point(110, 172);
			this.txtHeightOut.Name = "txtHeightOut";
			this.txtHeightOut.Size = new System.Drawing.Size(176, 21);
			this.txtHeightOut.TabIndex = 13;
			// 
			// btnCopyOut
			// 
			this.btnCopyOut.Location = new System.Drawing.Point(110, 198);
			this.btnCopyOut.Name = "btnCopyOut";
			this.btnCopyOut.Size = new System.Drawing.Size(176, 23);
			this.btnCopyOut.TabIndex = 14;
			this.btnCopyOut.Text = "Copy";
			this.btnCopyOut.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnPermuteInOut
			// 
			this.btnPermuteInOut.Location = new System.Drawing.Point(235, 248);
			this.btnPermuteInOut.Name = "btnPermuteInOut";
			this.btnPermuteInOut.Size = new System.Drawing.Size(150, 23);
			this.btnPermuteInOut.TabIndex = 20;
			this.btnPermuteInOut.Text = "< Permute >";
			this.btnPermuteInOut.Click += new System.EventHandler(this.btnPermuteInOut_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.ForeColor = System.Drawing.Color.DarkRed;
			this.lblMessage.Location = new System.Drawing.Point(8, 278);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(604, 40);
			// 
			// InteractiveWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(620, 324);
			this.Controls.Add(this.grpInput);
			this.Controls.Add(this.grpOutput);
			this.Controls.Add(this.btnPermuteInOut);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "InteractiveWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "REFRAME - interactive calculation";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InteractiveWindow_FormClosing);
			this.grpInput.ResumeLayout(false);
			this.grpInput.PerformLayout();
			this.grpOutput.ResumeLayout(false);
			this.grpOutput.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox grpInput;
		private System.Windows.Forms.Label lblFramePlaIn;
		private System.Windows.Forms.ComboBox cboInPlaFrame;
		private System.Windows.Forms.Label lblFormatPlaIn;
		private System.Windows.Forms.ComboBox cboInPlaFormat;
		private System.Windows.Forms.Label lblFrameAltIn;
		private System.Windows.Forms.ComboBox cboInAltFrame;
		private System.Windows.Forms.Label lblEastIn;
		private System.Windows.Forms.TextBox txtEastIn;
		private System.Windows.Forms.Label lblNorthIn;
		private System.Windows.Forms.TextBox txtNorthIn;
		private System.Windows.Forms.Label lblHeightIn;
		private System.Windows.Forms.TextBox txtHeightIn;
		private System.Windows.Forms.Button btnCopyIn;
		private System.Windows.Forms.GroupBox grpOutput;
		private System.Windows.Forms.Label lblFramePlaOut;
		private System.Windows.Forms.ComboBox cboOutPlaFrame;
		private System.Windows.Forms.Label lblFormatPlaOut;
		private System.Windows.Forms.ComboBox cboOutPlaFormat;
		private System.Windows.Forms.Label lblFrameAltOut;
		private System.Windows.Forms.ComboBox cboOutAltFrame;
		private System.Windows.Forms.Label lblEastOut;
		private System.Windows.Forms.TextBox txtEastOut;
		private System.Windows.Forms.Label lblNorthOut;
		private System.Windows.Forms.TextBox txtNorthOut;
		private System.Windows.Forms.Label lblHeightOut;
		private System.Windows.Forms.TextBox txtHeightOut;
		private System.Windows.Forms.Button btnCopyOut;
		private System.Windows.Forms.Button btnPermuteInOut;
		private System.Windows.Forms.Label lblMessage;
	}
}
