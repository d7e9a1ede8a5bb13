using System;
using System.IO;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example with the given scene and steps and returns what it printed.
/// </summary>
public static class Run
{
    public static string Example(params string[] args)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Runner.Run(args);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
