// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaObject: the few Java classes the game
// calls. java.util.Locale answers from the process culture; an Intent keeps its action, type and
// extras, and UnityPlayer's activity records each started intent in Engine-readable form.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        /// <summary>
        /// The arguments are ignored in this stub, whereas Unity passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public static readonly List<AndroidJavaObject> StartedActivities = new List<AndroidJavaObject>();

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)AndroidJavaClass.StaticField(className, fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)AndroidJavaClass.StaticCall(className, methodName, args);
        }

        // What the intent or object holds, for a test to read.
        public object Get(string key)
        {
            return fields.TryGetValue(key, out object v) ? v : null;
        }

        private object Invoke(string methodName, object[] args)
        {
            switch (className + "." + methodName)
            {
                case "java.util.Locale.getCountry":
                    try
                    {
                        // Answers from the process culture, not the device's Java locale; a
                        // culture without a region gives an empty string.
                        return new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
                    }
                    catch (ArgumentException)
                    {
                        return string.Empty;
                    }
                case "android.content.Intent.setAction":
                    fields["action"] = args[0];
                    return this;
                case "android.content.Intent.setType":
                    fields["type"] = args[0];
                    return this;
                case "android.content.Intent.putExtra":
                    fields[(string)args[0]] = args[1];
                    return this;
                case "android.app.Activity.startActivity":
                    StartedActivities.Add((AndroidJavaObject)args[0]);
                    return null;
            }
            // Any other method throws InvalidOperationException in this stub, where Unity would
            // call the real Java class.
            throw new InvalidOperationException("No Java method " + className + "." + methodName + " in the stand-in");
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which releases the Java object here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        internal static object StaticField(string className, string fieldName)
        {
            switch (className + "." + fieldName)
            {
                case "android.content.Intent.ACTION_SEND": return "android.intent.action.SEND";
                case "android.content.Intent.EXTRA_SUBJECT": return "android.intent.extra.SUBJECT";
                case "android.content.Intent.EXTRA_TITLE": return "android.intent.extra.TITLE";
                case "android.content.Intent.EXTRA_TEXT": return "android.intent.extra.TEXT";
                case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("android.app.Activity");
            }
            throw new InvalidOperationException("No Java field " + className + "." + fieldName + " in the stand-in");
        }

        internal static object StaticCall(string className, string methodName, object[] args)
        {
            switch (className + "." + methodName)
            {
                case "java.util.Locale.getDefault":
                    return new AndroidJavaObject("java.util.Locale");
                case "android.content.Intent.createChooser":
                    AndroidJavaObject chooser = new AndroidJavaObject("android.content.Intent");
                    chooser.fields["action"] = "android.intent.action.CHOOSER";
                    chooser.fields["android.intent.extra.INTENT"] = args[0];
                    chooser.fields["android.intent.extra.TITLE"] = args[1];
                    return chooser;
            }
            throw new InvalidOperationException("No Java method " + className + "." + methodName + " in the stand-in");
        }
    }
}
