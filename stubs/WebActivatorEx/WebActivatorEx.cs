// Stand-in for the WebActivatorEx package, which is not served: its two attributes, and the code
// that runs the methods they name, at pre-start and when the application domain unloads.
using System;
using System.Reflection;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName) { Type = type; MethodName = methodName; }
        public Type Type { get; private set; }
        public string MethodName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : PreApplicationStartMethodAttribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName) : base(type, methodName) { }
    }

    public static class ActivationManager
    {
        public static void Run()
        {
            Assembly assembly = typeof(ActivationManager).Assembly;
            foreach (var a in assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>())
            {
                var method = a.Type.GetMethod(a.MethodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (a is ApplicationShutdownMethodAttribute)
                    AppDomain.CurrentDomain.DomainUnload += (s, e) => method.Invoke(null, null);
                else
                    method.Invoke(null, null);
            }
        }
    }
}
