using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test a fresh engine world and its own PlayerPrefs file; the world is shared, so
/// tests run one at a time.
/// </summary>
public abstract class Fresh : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Fresh()
    {
        Engine.Reset();
        PlayerPrefs.path = prefsFile;
        PlayerPrefs.Reload();
        Debug.lines.Clear();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (File.Exists(prefsFile)) File.Delete(prefsFile);
    }
}
