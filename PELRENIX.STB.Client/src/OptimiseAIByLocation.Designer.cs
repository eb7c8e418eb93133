namespace PELRENIX.STB.Client
{
    public sealed partial class OptimiseAIByLocation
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptimiseAIByLocation));
            this.OKButton = new System.Windows.Forms.Button();
            this.MyCancelButton = new System.Windows.Forms.Button();
            this.SelectedAirportGroup = new System.Windows.Forms.GroupBox();
            this.DeleteLocalParkedAI = new System.Windows.Forms.CheckBox();
            this.MinutesLabel100 = new System.Windows.Forms.Label();
            this.DeleteLocalTaxis = new System.Windows.Forms.CheckBox();
            this.LocalDepartureMinutes = new System.Windows.Forms.TextBox();
            this.RemoteAirportGroup = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ExcludedAirportsLabel = new System.Windows.Forms.Label();
            this.OtherDepartureMinutes = new System.Windows.Forms.TextBox();
            this.ExcludedAirportList = new System.Windows.Forms.CheckedListBox();
            this.DeleteRemoteTaxiAi = new System.Windows.Forms.CheckBox();
            this.DeleteRemoteParkedAi = new System.Windows.Forms.CheckBox();
            this.SelectedAirportGroup.SuspendLayout();
            this.RemoteAirportGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.Location = new System.Drawing.Point(115, 499);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MyCancelButton
            // 
            this.MyCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.MyCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.MyCancelButton.Location = new System.Drawing.Point(196, 499);
            this.MyCancelButton.Name = "MyCancelButton";
            this.MyCancelButton.Size = new System.Drawing.Size(75, 23);
            this.MyCancelButton.TabIndex = 1;
            this.MyCancelButton.Text = "Cancel";
            this.MyCancelButton.UseVisualStyleBackColor = true;
            this.MyCancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // SelectedAirportGroup
            // 
            this.SelectedAirportGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectedAirportGroup.Controls.Add(this.DeleteLocalParkedAI);
            this.SelectedAirportGroup.Controls.Add(this.MinutesLabel100);
            this.SelectedAirportGroup.Controls.Add(this.DeleteLocalTaxis);
            this.SelectedAirportGroup.Controls.Add(this.LocalDepartureMinutes);
            this.SelectedAirportGroup.Location = new System.Drawing.Point(10, 12);
            this.SelectedAirportGroup.Name = "SelectedAirportGroup";
            this.SelectedAirportGroup.Size = new System.Drawing.Size(261, 74);
            this.SelectedAirportGroup.TabIndex = 8;
            this.SelectedAirportGroup.TabStop = false;
            this.SelectedAirportGroup.Text = "Traffic at Selected Airport";
            // 
            // DeleteLocalParkedAI
            // 
            this.DeleteLocalParkedAI.AutoSize = true;
            this.DeleteLocalParkedAI.Location = new System.Drawing.Point(6, 28);
            this.DeleteLocalParkedAI.Name = "DeleteLocalParkedAI";
            this.DeleteLocalParkedAI.Size = new System.Drawing.Size(158, 17);
            this.DeleteLocalParkedAI.TabIndex = 4;
            this.DeleteLocalParkedAI.Text = "Delete flights departing after";
            this.DeleteLocalParkedAI.UseVisualStyleBackColor = true;
            this.DeleteLocalParkedAI.CheckedChanged += new System.EventHandler(this.DeleteLocalDepartingFlightsControl_CheckedChanged);
            // 
            // MinutesLabel100
            // 
            this.MinutesLabel100.AutoSize = true;
            this.MinutesLabel100.Location = new System.Drawing.Point(213, 29);
            this.MinutesLabel100.Name = "MinutesLabel100";
            this.MinutesLabel100.Size = new System.Drawing.Size(43, 13);
            this.MinutesLabel100.TabIndex = 7;
            this.MinutesLabel100.Text = "minutes";
            // 
            // DeleteLocalTaxis
            // 
            this.DeleteLocalTaxis.AutoSize = true;
            this.DeleteLocalTaxis.Location = new System.Drawing.Point(6, 51);
            this.DeleteLocalTaxis.Name = "DeleteLocalTaxis";
            this.DeleteLocalTaxis.Size = new System.Drawing.Size(125, 17);
            this.DeleteLocalTaxis.TabIndex = 5;
            this.DeleteLocalTaxis.Text = "Delete taxiing aircraft";
            this.DeleteLocalTaxis.UseVisualStyleBackColor = true;
            // 
            // LocalDepartureMinutes
            // 
            this.LocalDepartureMinutes.Enabled = false;
            this.LocalDepartureMinutes.Location = new System.Drawing.Point(170, 26);
            this.LocalDepartureMinutes.MaxLength = 3;
            this.LocalDepartureMinutes.Name = "LocalDepartureMinutes";
            this.LocalDepartureMinutes.Size = new System.Drawing.Size(37, 20);
            this.LocalDepartureMinutes.TabIndex = 6;
            this.LocalDepartureMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // RemoteAirportGroup
            // 
            this.RemoteAirportGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoteAirportGroup.Controls.Add(this.label1);
            this.RemoteAirportGroup.Controls.Add(this.ExcludedAirportsLabel);
            this.RemoteAirportGroup.Controls.Add(this.OtherDepartureMinutes);
            this.RemoteAirportGroup.Controls.Add(this.ExcludedAirportList);
            this.RemoteAirportGroup.Controls.Add(this.DeleteRemoteTaxiAi);
            this.RemoteAirportGroup.Controls.Add(this.DeleteRemoteParkedAi);
            this.RemoteAirportGroup.Location = new System.Drawing.Point(10, 106);
            this.RemoteAirportGroup.Name = "RemoteAirportGroup";
            this.RemoteAirportGroup.Size = new System.Drawing.Size(261, 387);
            this.RemoteAirportGroup.TabIndex = 9;
            this.RemoteAirportGroup.TabStop = false;
            this.RemoteAirportGroup.Text = "Traffic at Other Airports";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(212, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "minutes";
            // 
            // ExcludedAirportsLabel
            // 
            this.ExcludedAirportsLabel.AutoSize = true;
            this.ExcludedAirportsLabel.Enabled = false;
            this.ExcludedAirportsLabel.Location = new System.Drawing.Point(6, 90);
            this.ExcludedAirportsLabel.Name = "ExcludedAirportsLabel";
            this.ExcludedAirportsLabel.Size = new System.Drawing.Size(89, 13);
            this.ExcludedAirportsLabel.TabIndex = 6;
            this.ExcludedAirportsLabel.Text = "Excluded Airports";
            // 
            // OtherDepartureMinutes
            // 
            this.OtherDepartureMinutes.Enabled = false;
            this.OtherDepartureMinutes.Location = new System.Drawing.Point(170, 25);
            this.OtherDepartureMinutes.MaxLength = 3;
            this.OtherDepartureMinutes.Name = "OtherDepartureMinutes";
            this.OtherDepartureMinutes.Size = new System.Drawing.Size(37, 20);
            this.OtherDepartureMinutes.TabIndex = 8;
            this.OtherDepartureMinutes.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExcludedAirportList
            // 
            this.ExcludedAirportList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ExcludedAirportList.CheckOnClick = true;
            this.ExcludedAirportList.Enabled = false;
            this.ExcludedAirportList.FormattingEnabled = true;
            this.ExcludedAirportList.Location = new System.Drawing.Point(9, 106);
            this.ExcludedAirportList.Name = "ExcludedAirportList";
            this.ExcludedAirportList.Size = new System.Drawing.Size(246, 259);
            this.ExcludedAirportList.Sorted = true;
            this.ExcludedAirportList.TabIndex = 5;
            this.ExcludedAirportList.ThreeDCheckBoxes = true;
            // 
            // DeleteRemoteTaxiAi
            // 
            this.DeleteRemoteTaxiAi.AutoSize = true;
            this.DeleteRemoteTaxiAi.Location = new System.Drawing.Point(6, 51);
            this.DeleteRemoteTaxiAi.Name = "DeleteRemoteTaxiAi";
            this.DeleteRemoteTaxiAi.Size = new System.Drawing.Size(133, 17);
            this.DeleteRemoteTaxiAi.TabIndex = 4;
            this.DeleteRemoteTaxiAi.Text = "Deleting taxiing aircraft";
            this.DeleteRemoteTaxiAi.UseVisualStyleBackColor = true;
            // 
            // DeleteRemoteParkedAi
            // 
            this.DeleteRemoteParkedAi.AutoSize = true;
            this.DeleteRemoteParkedAi.Location = new System.Drawing.Point(6, 28);
            this.DeleteRemoteParkedAi.Name = "DeleteRemoteParkedAi";
            this.DeleteRemoteParkedAi.Size = new System.Drawing.Size(158, 17);
            this.DeleteRemoteParkedAi.TabIndex = 2;
            this.DeleteRemoteParkedAi.Text = "Delete flights departing after";
            this.DeleteRemoteParkedAi.UseVisualStyleBackColor = true;
            this.DeleteRemoteParkedAi.CheckedChanged += new System.EventHandler(this.DeleteRemoteParkedAi_CheckedChanged);
            // 
            // OptimiseAIByType
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.MyCancelButton;
            this.ClientSize = new System.Drawing.Size(287, 534);
            this.Controls.Add(this.RemoteAirportGroup);
            this.Controls.Add(this.SelectedAirportGroup);
            this.Controls.Add(this.MyCancelButton);
            this.Controls.Add(this.OKButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(292, 573);
            this.Name = "OptimiseAIByType";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Traffic Optimisation";
            this.SelectedAirportGroup.ResumeLayout(false);
            this.SelectedAirportGroup.PerformLayout();
            this.RemoteAirportGroup.ResumeLayout(false);
            this.RemoteAirportGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
