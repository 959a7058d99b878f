// Stand-in for the Facebook SDK for Unity: initialising and app activation print.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public static class FB
    {
        public static bool IsInitialized { get; internal set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            Console.WriteLine("[Facebook] initialised");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("[Facebook] app activated");
        }
    }
}
