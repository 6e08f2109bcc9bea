/*
 * Finds test methods by reflection in this assembly and runs them one after another, printing PASS
 * or FAIL for each and then the totals. Command-line arguments filter by substring of Type.Method;
 * with no arguments, all of them run. The exit code is 0 only when nothing failed.
 */
using System;
using System.Linq;
using System.Reflection;

namespace HotFix.Tests
{
    /// <summary>Runs every public static method of the classes named ...Tests; a test fails by throwing.</summary>
    static class Runner
    {
        static int Main(string[] args)
        {
            int passed = 0, failed = 0;
            // Runner does not end in Tests, so its public Assert is not picked up as a test.
            var tests = typeof(Runner).Assembly.GetTypes().Where(t => t.Name.EndsWith("Tests"))
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Where(m => args.Length == 0 || args.Any(a => (m.DeclaringType.Name + "." + m.Name).Contains(a)));
            foreach (MethodInfo test in tests)
            {
                string name = test.DeclaringType.Name + "." + test.Name;
                try
                {
                    // Invoke wraps a test's exception in TargetInvocationException, which is why
                    // the failure prints InnerException.
                    test.Invoke(null, null);
                    passed++;
                    Console.WriteLine("PASS " + name);
                }
                catch (TargetInvocationException ex)
                {
                    failed++;
                    Console.WriteLine("FAIL " + name + ": " + ex.InnerException);
                }
            }
            Console.WriteLine(passed + " passed, " + failed + " failed");
            return failed == 0 ? 0 : 1;
        }

        public static void Assert(bool condition, string message)
        {
            // Throws a plain Exception, which reaches Main wrapped by Invoke.
            if (!condition) throw new Exception(message);
        }
    }
}
