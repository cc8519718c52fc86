/*
 * Keeps a list of registered controls and hands them out one at a time in rotation, wrapping back
 * to the first after the last; an empty store yields null.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Gizmox.SoldeLia.Migration.Common.Controls
{
    internal class AdStore
    {
        private readonly List<Control> mobjAdControls = new List<Control>();
        /// <summary>
        /// Starts at -1 so the first GetNextAd call advances to index 0.
        /// </summary>
        private int mintAdPosition = -1;
        #region RegisterAd

        public void RegisterAd(Control objAdControl)
        {
            mobjAdControls.Add(objAdControl);
        }

        #endregion RegisterAd

        #region GetNextAd

        public Control GetNextAd()
        {
            if (mobjAdControls.Count > 0)
            {
                mintAdPosition++;
                // With three controls, position 2 becomes 3 here and wraps to 0.
                if (mintAdPosition > (mobjAdControls.Count - 1))
                {
                    mintAdPosition = 0;
                }
                return mobjAdControls[mintAdPosition];
            }
            return null;
        }

        #endregion GetNextAd
    }
}
