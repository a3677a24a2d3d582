// Stand-in for the Android Java bridge (no Android here): answers the game's Java calls from an in-memory device.
using System;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        public static string Clipboard;
        public static long ScheduledLaunchAtMillis = -1;
        public static string PackageName = "com.Company.ProductName";

        internal static void Reset()
        {
            Clipboard = null;
            ScheduledLaunchAtMillis = -1;
        }
    }

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        object value;

        public AndroidJavaObject(string className, params object[] args)
        {
            // The constructor arguments are ignored and no Java object is created; Answer serves
            // only the members it lists and throws AndroidJavaException for everything else.
            this.className = className;
        }

        static AndroidJavaObject Of(string className, object value = null)
        {
            return new AndroidJavaObject(className) { value = value };
        }

        static T As<T>(object v)
        {
            return v == null ? default(T) : v is T t ? t : (T)Convert.ChangeType(v, typeof(T));
        }

        public void Call(string methodName, params object[] args) => Answer(methodName, args, false);
        public T Call<T>(string methodName, params object[] args) => As<T>(Answer(methodName, args, false));
        public T CallStatic<T>(string methodName, params object[] args) => As<T>(Answer(methodName, args, true));
        public T GetStatic<T>(string fieldName) => As<T>(Answer(fieldName, null, true));

        /// <summary>
        /// This is empty because no Java reference is held, whereas Unity releases the Java object
        /// here.
        /// </summary>
        public void Dispose()
        {
        }

        object Answer(string name, object[] a, bool isStatic)
        {
            switch ((isStatic ? "static " : "") + className + "." + name)
            {
                case "static com.unity3d.player.UnityPlayer.currentActivity": return Of("android.app.Activity");
                case "static java.lang.System.currentTimeMillis": return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                case "static android.app.PendingIntent.getActivity": return Of("android.app.PendingIntent", a[2]);
                case "android.app.Activity.getPackageName": return AndroidDevice.PackageName;
                case "android.app.Activity.getPackageManager": return Of("android.content.pm.PackageManager");
                case "android.content.pm.PackageManager.getLaunchIntentForPackage": return (string)a[0] == AndroidDevice.PackageName ? Of("android.content.Intent", a[0]) : null;
                case "android.content.ClipboardManager.setText": AndroidDevice.Clipboard = a[0]?.ToString(); return null;
                case "android.app.Activity.getSystemService":
                    switch ((string)a[0])
                    {
                        case "clipboard": return Of("android.content.ClipboardManager");
                        case "alarm": return Of("android.app.AlarmManager");
                    }
                    break;
                case "android.app.AlarmManager.set":
                    if (a.Length == 3 && a[2] is AndroidJavaObject pending && pending.className == "android.app.PendingIntent" && pending.value is AndroidJavaObject intent && intent.className == "android.content.Intent")
                    {
                        AndroidDevice.ScheduledLaunchAtMillis = Convert.ToInt64(a[1]);
                        return null;
                    }
                    break;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no " + (isStatic ? "static " : "") + "member '" + name + "' answering (" + string.Join(", ", a ?? new object[0]) + ") in " + className);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
