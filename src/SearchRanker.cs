/*
 * Orders candidates for a search query by how well they match, and drops those that do not match.
 * SortByRank stores the query, its space-separated terms and whether it holds the phrase marker in
 * fields that Rank and its helpers read. It then files each candidate into one bucket per
 * MatchLevel and joins the buckets from best to worst. Input order is kept within a level, and the
 * buckets are cleared for the next call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

internal sealed class SearchRanker
{
	/// <summary>
	/// Lower values are better matches; the numbers double as bucket indexes, and None means the
	/// candidate is dropped.
	/// </summary>
	internal enum MatchLevel
	{
		None = 0,
		PhraseExact = 1,
		PhrasePrefix = 2,
		TitleExact = 3,
		TitlePrefix = 4,
		TitleContains = 5,
		TextContains = 6
	}

	internal SearchRanker()
	{
		this.buckets = new List<Candidate>[7];
		for (int i = 0; i < 7; i++)
		{
			this.buckets[i] = new List<Candidate>();
		}
	}

	internal List<Candidate> SortByRank(List<Candidate> candidates, string query)
	{
		this.query = query;
		this.hasPhrase = query.Contains(ResourceStrings.GetString(-1386163310));
		this.terms = query.Split(SearchRanker.separators, StringSplitOptions.RemoveEmptyEntries);
		foreach (Candidate candidate in candidates)
		{
			SearchRanker.MatchLevel level = this.Rank(candidate);
			if (level != MatchLevel.None)
			{
				this.buckets[(int)level].Add(candidate);
			}
		}
		List<Candidate> list = new List<Candidate>();
		for (int i = 0; i < 7; i++)
		{
			list.AddRange(this.buckets[i]);
			this.buckets[i].Clear();
		}
		return list;
	}

	private SearchRanker.MatchLevel Rank(Candidate candidate)
	{
		SearchRanker.MatchLevel result;
		// A query that is empty or only spaces gives no terms, so every candidate is kept at one
		// level in its input order.
		if (this.terms.Length == 0)
		{
			result = MatchLevel.TitleContains;
		}
		else
		{
			SearchRanker.MatchLevel level = this.RankTerms(candidate);
			if (level != MatchLevel.None)
			{
				if (this.hasPhrase)
				{
					// The whole query is ranked as a phrase and replaces the term result only when
					// it is better, so a phrase never rescues a candidate that failed a term.
					SearchRanker.MatchLevel phraseLevel = this.RankPhrase(candidate);
					if (phraseLevel != MatchLevel.None)
					{
						if (phraseLevel < level)
						{
							level = phraseLevel;
						}
					}
				}
			}
			result = level;
		}
		return result;
	}

	private SearchRanker.MatchLevel RankPhrase(Candidate candidate)
	{
		SearchRanker.MatchLevel result = MatchLevel.None;
		// Index 2 skips the single-character first-term rule, so a one-letter phrase query goes
		// through the general path checks.
		SearchRanker.MatchLevel level = SearchRanker.RankTerm(this.query, 2, candidate);
		if (level == MatchLevel.TitleExact)
		{
			result = MatchLevel.PhraseExact;
		}
		else if (level == MatchLevel.TitlePrefix)
		{
			result = MatchLevel.PhrasePrefix;
		}
		return result;
	}

	private SearchRanker.MatchLevel RankTerms(Candidate candidate)
	{
		int num = 0;
		// Keeps the best level across terms; None is the lowest value, so any term that fails
		// makes the whole candidate None and stops the loop. For query "no te" against name
		// "Notes", if its path holds both terms, "no" gives TitlePrefix and "te" gives
		// TitleContains, so TitlePrefix stays.
		SearchRanker.MatchLevel best = MatchLevel.TextContains;
		string[] termList = this.terms;
		int k = 0;
		while (k < termList.Length)
		{
			string text = termList[k];
			SearchRanker.MatchLevel level = SearchRanker.RankTerm(text, num, candidate);
			if (level < best)
			{
				best = level;
			}
			if (best == MatchLevel.None)
			{
				break;
			}
			num++;
			k++;
		}
		return best;
	}

	private static SearchRanker.MatchLevel RankTerm(string term, int index, Candidate candidate)
	{
		CompareInfo compareInfo = CultureInfo.InvariantCulture.CompareInfo;
		if (index == 0)
		{
			// A one-character first term matches only at the start of the name, or else only
			// against the first character of the file path, not anywhere in the text.
			if (term.Length == 1)
			{
				if (compareInfo.IndexOf(candidate.GetName(), term, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase) == 0)
				{
					if (candidate.GetName().Length != 1)
					{
						return MatchLevel.TitlePrefix;
					}
					return MatchLevel.TitleExact;
				}
				else
				{
					if (compareInfo.IndexOf(candidate.GetFilePath(), term, 0, 1, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase) == 0)
					{
						return MatchLevel.TextContains;
					}
					return MatchLevel.None;
				}
			}
		}
		// The name counts only when the file path also contains the term; matching ignores case
		// and diacritics.
		int textIndex = compareInfo.IndexOf(candidate.GetFilePath(), term, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase);
		SearchRanker.MatchLevel result;
		if (textIndex < 0)
		{
			result = MatchLevel.None;
		}
		else
		{
			int titleIndex = compareInfo.IndexOf(candidate.GetName(), term, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase);
			if (titleIndex == 0)
			{
				if (term.Length == candidate.GetName().Length)
				{
					return MatchLevel.TitleExact;
				}
			}
			if (titleIndex == 0)
			{
				result = MatchLevel.TitlePrefix;
			}
			else
			{
				if (titleIndex >= 0)
				{
					result = MatchLevel.TitleContains;
				}
				else
				{
					if (textIndex >= 0)
					{
						result = MatchLevel.TextContains;
					}
					else
					{
						result = MatchLevel.None;
					}
				}
			}
		}
		return result;
	}

	private readonly List<Candidate>[] buckets;

	private string query;

	private bool hasPhrase;

	private string[] terms;

	private static readonly char[] separators = new char[]
	{
		' '
	};
}
