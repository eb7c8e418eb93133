/*
 * Shows the outcome of a deployment step on a WinForms label and picture box, and checks a
 * Prepar3D executable path. The constructor loads the two status bitmaps once, and both SetState
 * overloads reuse them. The bool overload only maps true to Complete and false to Failed before
 * handing off to the enum overload. CheckP3DCommand is static and reports a problem as a message
 * string, returning null when the path is usable.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using static PELRENIX.STB.Deployer.DeployableObjects;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Deployer
{
    // A warning mechanism that can be used by the code to indicate that a method under human control has compleded with a predetermined result.
    public class Deployment
    {
        public enum State { None, InProgress, Complete, Failed };
        public enum Command { Deploy, Remove };

        Bitmap _goodIcon, _badIcon;

        public Deployment()
        {
            // These paths are relative, so they are resolved against the process's current working
            // directory. The Bitmap constructor throws if a file is missing, which makes
            // construction fail.
            _goodIcon = new Bitmap("Icons//good.png");
            _badIcon = new Bitmap("Icons//bad.png");
        }

        //
        //
        public void SetState(PictureBox icon, Label stateLabel, bool isComplete)
        {
            if (isComplete)
                SetState(icon, stateLabel, Deployment.State.Complete);
            else
                SetState(icon, stateLabel, Deployment.State.Failed);
        }

        //
        //
        public void SetState(PictureBox stateIcon, Label stateLabel, Deployment.State state)
        {
            // InProgress changes only the label and leaves whatever icon was shown before. None
            // hides both controls and clears the image. A value not listed here changes nothing.
            switch (state)
            {
                case State.InProgress:
                    stateLabel.ForeColor = Color.OrangeRed;
                    stateLabel.Text = "In Progress";
                    stateLabel.Visible = true;
                    break;
                case State.Complete:
                    stateLabel.ForeColor = Color.Green;
                    stateLabel.Text = "OK";
                    stateLabel.Visible = true;
                    stateIcon.Image = _goodIcon;
                    stateIcon.Visible = true;
                    break;
                case State.Failed:
                    stateLabel.ForeColor = Color.Red;
                    stateLabel.Text = "Fail";
                    stateLabel.Visible = true;
                    stateIcon.Image = _badIcon;
                    stateIcon.Visible = true;
                    break;
                case State.None:
                    stateLabel.Visible = false;
                    stateIcon.Image = null;
                    stateIcon.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// A null path means the install folder was not found. File.Exists returns false for a
        /// missing file, an empty string or an invalid path, so each of these gives the second
        /// message.
        /// </summary>
        public static string CheckP3DCommand(string p3dCommandPath)
        {
            if (p3dCommandPath == null)
            {
                return "Unable to locate Prepar3D Installation Folder.";
            }
            else if (!System.IO.File.Exists(p3dCommandPath))
            {
                return "Unable to find prepar3d.exe at " + p3dCommandPath;
            }

            return null;
        }

    }
}
