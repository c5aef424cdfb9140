using System;
using System.IO;
using System.Reflection;
using Xunit;

// The tests share Program's static fields and Console, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary> Reaches the private static members of a Program by reflection. </summary>
    class Reflect
    {
        private readonly Type program;

        public Reflect(string assembly, string type)
        {
            program = Assembly.Load(assembly).GetType(type, true);
        }

        /// <summary> Calls the overload whose parameter types are given; ref and out values come back in args. </summary>
        public object Call(string name, Type[] types, params object[] args)
        {
            MethodInfo method = program.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static, null, types, null);
            return method.Invoke(null, args);
        }

        public void Set(string field, object value)
        {
            program.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        public object Get(string field)
        {
            return program.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary> What the action writes to Console, with line ends as "\n". </summary>
        public static string Output(Action action)
        {
            TextWriter saved = Console.Out;
            StringWriter writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(saved);
            }
            return writer.ToString().Replace("\r\n", "\n");
        }
    } // end class Reflect
}
