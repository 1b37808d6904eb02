/*
 * A named item that always reports itself openable and available, and opens a path by starting it
 * as a process.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class ProcessLauncher : NamedItem
{
	[SpecialName]
	public string Title()
	{
		return ResourceStrings.GetString(-1386161752);
	}

	[SpecialName]
	public bool CanOpen()
	{
		return true;
	}

	[SpecialName]
	public bool IsAvailable()
	{
		return true;
	}

	public void OpenPath(string path)
	{

		Process.Start(path)?.Dispose();
	}
}
