using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Catches what the stand-ins print, and switches off the test's objects afterwards, since the
// engine's state is static.
public abstract class Captured : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly GameObject root = new GameObject("TestRoot");

    protected Captured()
    {
        Console.SetOut(output);
    }

    protected string[] Lines() => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

    protected int Count(string line) => Lines().Count(l => l == line);

    public virtual void Dispose()
    {
        root.SetActive(false);
        Console.SetOut(console);
    }
}
