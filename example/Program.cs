using System;

/// <summary>
/// Starts the game and reads the user's taps from standard input, one a line:
/// tap &lt;Type&gt;[#n] &lt;Method&gt; [arg], press &lt;Type&gt;[#n] &lt;field&gt;, pointer &lt;Type&gt;[#n],
/// back, wait &lt;seconds&gt;, quit. Quitting, or the end of the input, writes PlayerPrefs as Unity does.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host();
        host.Start(Scene.DataDirectory);
        Console.WriteLine(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(host.Execute(line));
        }
        host.Quit();
    }
}
