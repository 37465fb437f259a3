// Stands in for the UI Extensions package's ScrollSnap, which no registry serves: written from its
// caller, not the package's code.
using System;

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// A paged scroller whose children are its pages; a drag snaps to the nearest page.
    /// </summary>
    public class ScrollSnap : MonoBehaviour
    {
        public float pageWidth = 300;
        int page;

        public void Drag(float distance)
        {
            page = Math.Clamp(page + (int)Math.Round(distance / pageWidth), 0, transform.childCount - 1);
        }

        public int CurrentPage()
        {
            return page;
        }
    }
}
