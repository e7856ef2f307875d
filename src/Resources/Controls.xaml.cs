/*
 * Custom popup placement callbacks for WPF popups; each returns one position relative to the
 * target's top-left corner, with a vertical primary axis.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace TormeNex.Resources
{
    public partial class Controls : ResourceDictionary
    {
        /// <summary>
        /// Left edge 6 units left of the target, top 2 below its bottom: a 100x30 target gives (-6,
        /// 32).
        /// </summary>
        public CustomPopupPlacement[] PopupPlacement_LeftEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
        {
            CustomPopupPlacement placement = new CustomPopupPlacement(new Point(-6, targetSize.Height + 2), PopupPrimaryAxis.Vertical);

            return new CustomPopupPlacement[] { placement };
        }

        /// <summary>
        /// Right edges aligned, popup bottom 6 above the target: popup 80x40 on target 100x30 gives
        /// (20, -46).
        /// </summary>
        public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignTop(Size popupSize, Size targetSize, Point offset)
        {
            CustomPopupPlacement placement = new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, -6 - popupSize.Height), PopupPrimaryAxis.Vertical);

            return new CustomPopupPlacement[] { placement };
        }

        /// <summary>
        /// Right edges aligned, top 6 below the target: popup 80 wide on target 100x30 gives (20,
        /// 36).
        /// </summary>
        public CustomPopupPlacement[] PopupPlacement_RightEdgeAlignBottom(Size popupSize, Size targetSize, Point offset)
        {
            CustomPopupPlacement placement = new CustomPopupPlacement(new Point(targetSize.Width - popupSize.Width, targetSize.Height + 6), PopupPrimaryAxis.Vertical);

            return new CustomPopupPlacement[] { placement };
        }
    }
}
