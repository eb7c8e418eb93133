namespace PELRENIX.STB.UnDeployer;

partial class Form1
{
    private System.Windows.Forms.Label CommonSimContentLabel;
    private System.Windows.Forms.Label AppDataLabel;
    private System.Windows.Forms.Label Ut2Label;
    private System.Windows.Forms.Label StbDsLabel;
    private System.Windows.Forms.Button OK_Button;
    private System.Windows.Forms.Label CommonSimContentState;
    private System.Windows.Forms.Label Ut2State;
    private System.Windows.Forms.Label StbDsState;
    private System.Windows.Forms.Label AppDataState;
    private System.Windows.Forms.Label RegistryLabel;
    private System.Windows.Forms.Label RegistryState;
    private System.Windows.Forms.Label StbDsLabel2;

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

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
        this.CommonSimContentLabel = new System.Windows.Forms.Label();
        this.AppDataLabel = new System.Windows.Forms.Label();
        this.Ut2Label = new System.Windows.Forms.Label();
        this.StbDsLabel = new System.Windows.Forms.Label();
        this.OK_Button = new System.Windows.Forms.Button();
        this.CommonSimContentState = new System.Windows.Forms.Label();
        this.Ut2State = new System.Windows.Forms.Label();
        this.StbDsState = new System.Windows.Forms.Label();
        this.AppDataState = new System.Windows.Forms.Label();
        this.RegistryLabel = new System.Windows.Forms.Label();
        this.RegistryState = new System.Windows.Forms.Label();
        this.StbDsLabel2 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // CommonSimContentLabel
        // 
        this.CommonSimContentLabel.AutoSize = true;
        this.CommonSimContentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.CommonSimContentLabel.Location = new System.Drawing.Point(13, 43);
        this.CommonSimContentLabel.Name = "CommonSimContentLabel";
        this.CommonSimContentLabel.Size = new System.Drawing.Size(205, 20);
        this.CommonSimContentLabel.TabIndex = 0;
        this.CommonSimContentLabel.Text = "Common Simulator Content";
        // 
        // AppDataLabel
        // 
        this.AppDataLabel.AutoSize = true;
        this.AppDataLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.AppDataLabel.Location = new System.Drawing.Point(12, 79);
        this.AppDataLabel.Name = "AppDataLabel";
        this.AppDataLabel.Size = new System.Drawing.Size(175, 20);
        this.AppDataLabel.TabIndex = 2;
        this.AppDataLabel.Text = "Application Data Folder";
        // 
        // Ut2Label
        // 
        this.Ut2Label.AutoSize = true;
        this.Ut2Label.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Ut2Label.Location = new System.Drawing.Point(12, 177);
        this.Ut2Label.Name = "Ut2Label";
        this.Ut2Label.Size = new System.Drawing.Size(100, 20);
        this.Ut2Label.TabIndex = 3;
        this.Ut2Label.Text = "UT2 Support";
        this.Ut2Label.Visible = false;
        // 
        // StbDsLabel
        // 
        this.StbDsLabel.AutoSize = true;
        this.StbDsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.StbDsLabel.Location = new System.Drawing.Point(12, 120);
        this.StbDsLabel.Name = "StbDsLabel";
        this.StbDsLabel.Size = new System.Drawing.Size(129, 20);
        this.StbDsLabel.TabIndex = 4;
        this.StbDsLabel.Text = "STB Data Server";
        this.StbDsLabel.Visible = false;
        // 
        // OK_Button
        // 
        this.OK_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.OK_Button.Enabled = false;
        this.OK_Button.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.OK_Button.Location = new System.Drawing.Point(346, 213);
        this.OK_Button.Name = "OK_Button";
        this.OK_Button.Size = new System.Drawing.Size(96, 27);
        this.OK_Button.TabIndex = 5;
        this.OK_Button.Text = "OK";
        this.OK_Button.UseVisualStyleBackColor = true;
        this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
        // 
        // CommonSimContentState
        // 
        this.CommonSimContentState.AutoSize = true;
        this.CommonSimContentState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.CommonSimContentState.ForeColor = System.Drawing.Color.ForestGreen;
        this.CommonSimContentState.Location = new System.Drawing.Point(252, 43);
        this.CommonSimContentState.Name = "CommonSimContentState";
        this.CommonSimContentState.Size = new System.Drawing.Size(84, 20);
        this.CommonSimContentState.TabIndex = 6;
        this.CommonSimContentState.Text = "Removed";
        this.CommonSimContentState.Visible = false;
        // 
        // Ut2State
        // 
        this.Ut2State.AutoSize = true;
        this.Ut2State.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.Ut2State.ForeColor = System.Drawing.Color.Red;
        this.Ut2State.Location = new System.Drawing.Point(251, 177);
        this.Ut2State.Name = "Ut2State";
        this.Ut2State.Size = new System.Drawing.Size(156, 20);
        this.Ut2State.TabIndex = 8;
        this.Ut2State.Text = "Could not Remove";
        this.Ut2State.Visible = false;
        // 
        // StbDsState
        // 
        this.StbDsState.AutoSize = true;
        this.StbDsState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.StbDsState.ForeColor = System.Drawing.Color.ForestGreen;
        this.StbDsState.Location = new System.Drawing.Point(252, 129);
        this.StbDsState.Name = "StbDsState";
        this.StbDsState.Size = new System.Drawing.Size(111, 20);
        this.StbDsState.TabIndex = 9;
        this.StbDsState.Text = "Not Installed";
        this.StbDsState.Visible = false;
        // 
        // AppDataState
        // 
        this.AppDataState.AutoSize = true;
        this.AppDataState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.AppDataState.ForeColor = System.Drawing.Color.ForestGreen;
        this.AppDataState.Location = new System.Drawing.Point(251, 79);
        this.AppDataState.Name = "AppDataState";
        this.AppDataState.Size = new System.Drawing.Size(82, 20);
        this.AppDataState.TabIndex = 10;
        this.AppDataState.Text = "Retained";
        this.AppDataState.Visible = false;
        // 
        // RegistryLabel
        // 
        this.RegistryLabel.AutoSize = true;
        this.RegistryLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.RegistryLabel.Location = new System.Drawing.Point(13, 9);
        this.RegistryLabel.Name = "RegistryLabel";
        this.RegistryLabel.Size = new System.Drawing.Size(105, 20);
        this.RegistryLabel.TabIndex = 11;
        this.RegistryLabel.Text = "Registry Keys";
        // 
        // RegistryState
        // 
        this.RegistryState.AutoSize = true;
        this.RegistryState.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.RegistryState.ForeColor = System.Drawing.Color.ForestGreen;
        this.RegistryState.Location = new System.Drawing.Point(252, 9);
        this.RegistryState.Name = "RegistryState";
        this.RegistryState.Size = new System.Drawing.Size(84, 20);
        this.RegistryState.TabIndex = 12;
        this.RegistryState.Text = "Removed";
        this.RegistryState.Visible = false;
        // 
        // StbDsLabel2
        // 
        this.StbDsLabel2.AutoSize = true;
        this.StbDsLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.StbDsLabel2.Location = new System.Drawing.Point(12, 140);
        this.StbDsLabel2.Name = "StbDsLabel2";
        this.StbDsLabel2.Size = new System.Drawing.Size(178, 20);
        this.StbDsLabel2.TabIndex = 13;
        this.StbDsLabel2.Text = "Autostart with Simulator";
        this.StbDsLabel2.Visible = false;
        // 
        // Form1
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(454, 252);
        this.Controls.Add(this.StbDsLabel2);
        this.Controls.Add(this.RegistryState);
        this.Controls.Add(this.RegistryLabel);
        this.Controls.Add(this.AppDataState);
        this.Controls.Add(this.StbDsState);
        this.Controls.Add(this.Ut2State);
        this.Controls.Add(this.CommonSimContentState);
        this.Controls.Add(this.OK_Button);
        this.Controls.Add(this.StbDsLabel);
        this.Controls.Add(this.Ut2Label);
        this.Controls.Add(this.AppDataLabel);
        this.Controls.Add(this.CommonSimContentLabel);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Form1";
        this.Text = "SuperTrafficBoard UnInstall";
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
