/* Stand-in for the toast plugin Toasts.Forms.Plugin, which no registry here serves. */
namespace Toasts.Forms.Plugin.Droid
{
    public class ToastNotificatorImplementation
    {
        public static void Init(Android.App.Activity activity)
        {
        }
    }
}
