// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine): JNI calls by name, dispatched to the plain
// C# class that stands in for the Java class of the same full name in this library (e.g. science.telletia.com.MainActivity).
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly Type javaClass;
        private readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = FindClass(className);
            instance = Activator.CreateInstance(javaClass, args);
        }

        protected AndroidJavaObject(Type javaClass, object instance)
        {
            this.javaClass = javaClass;
            this.instance = instance;
        }

        protected static Type FindClass(string className)
        {
            // Unity throws AndroidJavaException for a missing class, method or field. This stub
            // throws .NET exceptions that carry the Java error text instead.
            return typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, false, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(methodName, false, args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(methodName, true, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo field = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static)
                ?? throw new MissingFieldException("java.lang.NoSuchFieldError: " + javaClass.FullName + "." + fieldName);
            return Convert<T>(field.GetValue(null));
        }

        private object Invoke(string methodName, bool isStatic, object[] args)
        {
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            // Takes the first public method with that name and argument count, ignoring argument
            // types, unlike Unity, which builds a JNI signature from the argument types.
            MethodInfo method = javaClass.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null || (!isStatic && instance == null))
            {
                throw new MissingMethodException("java.lang.NoSuchMethodError: " + javaClass.FullName + "." + methodName);
            }
            return method.Invoke(isStatic ? null : instance, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
            {
                value = new AndroidJavaObject(value.GetType(), value);
            }
            return value == null ? default : (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(FindClass(className), null)
        {
        }
    }
}
