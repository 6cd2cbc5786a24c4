using System;

// The start: plays Unity's part (builds a scene, runs frames, reads commands). Filled in by issue 4.
public static class Program
{
    public static void Main(string[] args)
    {
        Console.WriteLine("usage: dotnet run --project example -- <Scene>");
    }
}
