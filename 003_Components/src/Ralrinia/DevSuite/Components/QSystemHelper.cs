/*
 * Builds a caption font from the system non-client metrics with the face name replaced.
 * GetDescentCaptionFont tries Calibri and, if that path throws, falls back to Verdana. Both reset
 * the weight and move the height one logical unit: up for Calibri and down for Verdana.
 */
namespace Ralrinia.DevSuite.Components
{
    using System.Drawing;
    using System.Windows.Forms;

    internal class QSystemHelper
    {
        #region Methods

        // Public Methods (1) 

        /// <summary>
        /// Gets the descent caption font.
        /// </summary>
        /// <value>The descent caption font.</value>
        public static Font GetDescentCaptionFont()
        {
            try
            {
                return QSystemHelper.GetCalibriDescentCaptionFont();
            }
            catch
            {
                // Any exception from the Calibri path leads to the Verdana font.
                return QSystemHelper.GetVerdanaDescentCaptionFont();
            }
        }

        #endregion Methods

        #region Methods

        // Private Methods (2) 

        private static Font GetCalibriDescentCaptionFont()
        {
            NativeMethods.NONCLIENTMETRICS metrics = QNativeHelper.GetNonClientMetrics();
            metrics.lfCaptionFont.lfFaceName = "Calibri";
            // In a LOGFONT, a weight of 0 means default weight.
            metrics.lfCaptionFont.lfWeight = 0;

            // The LOGFONT height sign selects cell or character height, so the step follows the
            // sign; for example, -12 becomes -13 and 12 becomes 13, while 0 is left alone.
            if (metrics.lfCaptionFont.lfHeight > 0)
            {
                metrics.lfCaptionFont.lfHeight++;
            }
            else if (metrics.lfCaptionFont.lfHeight < 0)
            {
                metrics.lfCaptionFont.lfHeight--;
            }

            return Font.FromLogFont(metrics.lfCaptionFont);
        }

        private static Font GetVerdanaDescentCaptionFont()
        {
            NativeMethods.NONCLIENTMETRICS metrics = QNativeHelper.GetNonClientMetrics();
            metrics.lfCaptionFont.lfFaceName = "Verdana";
            metrics.lfCaptionFont.lfWeight = 0;

            // Verdana shrinks instead: -12 becomes -11 and 12 becomes 11.
            if (metrics.lfCaptionFont.lfHeight > 0)
            {
                metrics.lfCaptionFont.lfHeight--;
            }
            else if (metrics.lfCaptionFont.lfHeight < 0)
            {
                metrics.lfCaptionFont.lfHeight++;
            }

            return Font.FromLogFont(metrics.lfCaptionFont);
        }

        #endregion Methods
    }
}
