using System.Windows.Forms;

namespace WelleRa
{
    /// <summary>
    /// Gives a form the system's visual style: buttons, check boxes and radio buttons are drawn
    /// by the system theme.
    /// </summary>
    internal static class WidowsXP
    {
        #region Visual style
        public static void XPVisualize(Control oControl)
        {
            foreach (Control oChild in oControl.Controls)
            {
                ButtonBase oButton = oChild as ButtonBase;
                if (oButton != null)
                {
                    oButton.FlatStyle = FlatStyle.System;
                }
                XPVisualize(oChild);
            }
        }
        #endregion
    }
}
