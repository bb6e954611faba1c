/*
 * Shows both pool types with StringBuilder items. The custom pool prints a line from each
 * callback, so the console shows when builders are created, reset, backed and disposed. The simple
 * pool shows a backed builder being handed out again, and then its shutdown flag.
 */
using System;
using System.Text;
using CALTAVIA.Pool;

namespace CALTAVIA.Pool.Example
{
    public static class Program
    {
        public static void Main()
        {
            int made = 0;
            CustomPool<StringBuilder> custom = new CustomPool<StringBuilder>(2, 2,
                () => { made++; Console.WriteLine("create builder " + made); return new StringBuilder("builder " + made); },
                (sb) => Console.WriteLine("reset " + sb),
                (sb) => Console.WriteLine("back " + sb),
                (sb) => Console.WriteLine("dispose " + sb));
            custom.Init();
            StringBuilder a = custom.Get();
            StringBuilder b = custom.Get();
            // Init made two builders and the first two Gets took them, so this third Get has to
            // call the factory and create builder 3.
            StringBuilder c = custom.Get();
            Console.WriteLine("got: " + a + ", " + b + ", " + c);
            custom.Back(a);
            custom.Back(b);
            custom.Back(c);
            custom.Shutdown();

            SimplePool<StringBuilder> simple = new SimplePool<StringBuilder>(1, 1);
            simple.Init();
            StringBuilder d = simple.Get().Append("used");
            simple.Back(d);
            // With a pool of size one, the builder d that was just backed is the one handed out
            // here.
            Console.WriteLine("simple pool gives back: " + simple.Get());
            simple.Shutdown();
            Console.WriteLine("simple pool shut down: " + simple.ShutdownCalled);
        }
    }
}
