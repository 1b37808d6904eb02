/*
 * Holds a list of candidates together with a count passed in separately, so the count need not
 * equal the list's length.
 */
using System.Collections.Generic;

internal sealed class ResultBatch
{
	private readonly int count;

	private readonly List<Candidate> entries = new List<Candidate>();

	public ResultBatch(List<Candidate> entries, int count)
	{
		this.entries = entries;
		this.count = count;
	}

	internal List<Candidate> GetEntries()
	{

		return this.entries;
	}

	internal int GetCount()
	{

		return this.count;
	}
}
