/* Stand-in for the gestures library MR.Gestures, which no registry here serves. No licence check. */
namespace MR.Gestures.Android
{
    public static class Settings
    {
        public static string LicenseKey { get; set; }
    }
}
