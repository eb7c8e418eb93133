/*
 * Base form for the STB wizard pages. Each public ShowDialog overload resets the last-clicked
 * button to Null before showing the form, so LastClick never carries over a result from an earlier
 * showing. SetTitle writes a step caption into the form's Text. Derived pages can record which
 * navigation button closed them in the protected field.
 */
using System;
using System.Windows.Forms;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Wizard
{
    /// <summary>
    /// Represents a foundation class for STB Wizard Forms.
    /// </summary>
    public class WizardBase : Form
    {
        /// <summary>
        /// Holds the navigation button that ended the current showing. Every ShowDialog overload
        /// below resets it to Null, and derived forms can write it because it is protected.
        /// </summary>
        protected WizardBase.ButtonClick _lastClick = WizardBase.ButtonClick.Null;
        protected const string WIZARD_TITLE = "STB Configuration Wizard";

        #region Parameter Getters&Setters
        public WizardBase.ButtonClick LastClick
        {
            get
            {
                return this._lastClick;
            }
        }
        #endregion

        #region class virtual methods

        /// <summary>
        /// These methods hide Form.ShowDialog with new rather than override it. A call made through
        /// a plain Form reference runs the base method and leaves _lastClick unchanged.
        /// </summary>
        public virtual new DialogResult ShowDialog(IWin32Window parent, int invokedFromPanelIndex )
        {
            _lastClick = WizardBase.ButtonClick.Null;
            return base.ShowDialog(parent);
        }

        public virtual new DialogResult ShowDialog()
        {
            _lastClick = WizardBase.ButtonClick.Null;
            return base.ShowDialog();
        }

        public virtual new DialogResult ShowDialog(IWin32Window parent)
        {
            _lastClick = WizardBase.ButtonClick.Null;
            return base.ShowDialog(parent);
        }
        #endregion

        /// <summary>
        /// Sets form caption indicating what step the user is on.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="totalPanels"></param>
        public virtual void SetTitle(int index, int totalPanels)
        {
            // With index 2 and totalPanels 5, the caption becomes "STB Configuration Wizard, Step
            // 2 of 5".
            Text = String.Format("{0}, Step {1} of {2}",
                WIZARD_TITLE, index, totalPanels);
        }

        /// <summary>
        /// Null means no button has been recorded since the dialog was last shown.
        /// </summary>
        public enum ButtonClick
        {
            Null,

            Previous,
            Next,

            Finished,
        };
    }
}
