using System;

/// <summary>
/// The start: loads the scene and answers one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string answer = host.Do(line);
            if (answer.Length > 0)
                Console.WriteLine(answer);
        }
    }
}
