using System;
using System.Reflection;
using System.Windows.Forms;

namespace Meldemex.Control.Tests
{
    /// <summary>
    /// Runs every public static void method of ListViewTests and prints "Passed: N" and
    /// "Failed: N"; the exit code is 1 when a test failed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            int passed = 0, failed = 0;
            foreach (MethodInfo test in typeof(ListViewTests).GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                try
                {
                    test.Invoke(null, null);
                    passed++;
                    Console.WriteLine("PASS " + test.Name);
                }
                catch (TargetInvocationException e)
                {
                    failed++;
                    Console.WriteLine("FAIL " + test.Name + ": " + e.InnerException);
                }
            }
            Console.WriteLine("ListView tests under Mono  Passed: " + passed + ", Failed: " + failed);
            return failed == 0 ? 0 : 1;
        }
    }
}
