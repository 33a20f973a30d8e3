/*
 * Callback contract for passing a newly chosen Android color to a listener.
 */
using Android.Graphics;

namespace ERP
{
    public interface IOnColorChangedListener
    {
        void OnColorChanged(Color newColor);
    }
}
