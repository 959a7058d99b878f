using System;

namespace Example
{
    /// <summary>
    /// One launch of the game: loads the scene, then reads commands from standard input until
    /// quit or the end of the input. PlayerPrefs stay for the next launch.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var host = new Host(Scene.Load());
            host.Wait(1f);
            string line;
            while ((line = Console.ReadLine()) != null && host.Execute(line))
            {
            }
        }
    }
}
