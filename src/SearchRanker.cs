using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

internal sealed class SearchRanker
{
	/// <summary>
	/// A lower value means a better match. None is zero so that it can end a search for the lowest
	/// value.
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

	/// <summary>
	/// Candidates are grouped into one bucket per level and then joined in level order. Within a
	/// level they keep their input order.
	/// </summary>
	internal List<Candidate> SortByRank(List<Candidate> candidates, string query)
	{
		this.query = query;
		this.hasPhrase = query.Contains(ResourceStrings.GetString(-1386163310));
		this.terms = query.Split(SearchRanker.separators, StringSplitOptions.RemoveEmptyEntries);
		foreach (Candidate candidate in candidates)
		{
			SearchRanker.MatchLevel level = this.Rank(candidate);
			bool flag = level != MatchLevel.None;
			if (flag)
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
		bool flag = this.terms.Length == 0;
		SearchRanker.MatchLevel result;
		if (flag)
		{
			// A query with no terms, such as one made only of spaces, ranks every candidate as
			// TitleContains.
			result = MatchLevel.TitleContains;
		}
		else
		{
			SearchRanker.MatchLevel level = this.RankTerms(candidate);
			bool flag2 = level != MatchLevel.None;
			if (flag2)
			{
				bool hasPhrase = this.hasPhrase;
				if (hasPhrase)
				{
					// The phrase check runs only when every term has matched, and it can only
					// improve the level.
					SearchRanker.MatchLevel phraseLevel = this.RankPhrase(candidate);
					bool flag3 = phraseLevel != MatchLevel.None;
					if (flag3)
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
		// Index 2 makes the whole query skip the single-character first-term rule.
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
		// Every term has to match, because a single None is the lowest value and stops the loop.
		// The result is the best level among the terms.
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
			bool flag = best == MatchLevel.None;
			if (flag)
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
		bool flag = index == 0;
		if (flag)
		{
			// A one-character first term is matched only at the start: "a" against the title
			// "Apple" gives TitlePrefix, and against the title "a" gives TitleExact.
			bool flag2 = term.Length == 1;
			if (flag2)
			{
				bool flag3 = compareInfo.IndexOf(candidate.GetName(), term, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase) == 0;
				if (flag3)
				{
					bool flag4 = candidate.GetName().Length != 1;
					if (flag4)
					{
						return MatchLevel.TitlePrefix;
					}
					return MatchLevel.TitleExact;
				}
				else
				{
					// Only the first character of the text is compared here.
					bool flag5 = compareInfo.IndexOf(candidate.GetFilePath(), term, 0, 1, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase) == 0;
					if (flag5)
					{
						return MatchLevel.TextContains;
					}
					return MatchLevel.None;
				}
			}
		}
		// The text must contain the term; the title position then decides how good the match is.
		int num = compareInfo.IndexOf(candidate.GetFilePath(), term, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase);
		bool flag6 = num < 0;
		SearchRanker.MatchLevel result;
		if (flag6)
		{
			result = MatchLevel.None;
		}
		else
		{
			int num2 = compareInfo.IndexOf(candidate.GetName(), term, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreCase);
			bool flag7 = num2 == 0;
			if (flag7)
			{
				bool flag8 = term.Length == candidate.GetName().Length;
				if (flag8)
				{
					return MatchLevel.TitleExact;
				}
			}
			bool flag9 = num2 == 0;
			if (flag9)
			{
				result = MatchLevel.TitlePrefix;
			}
			else
			{
				bool flag10 = num2 >= 0;
				if (flag10)
				{
					result = MatchLevel.TitleContains;
				}
				else
				{
					bool flag11 = num >= 0;
					if (flag11)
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
