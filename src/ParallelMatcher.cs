using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


/// <summary>
/// Ranks and filters candidates against a search query in parallel.
/// </summary>
static class ParallelMatcher {
	private static readonly Int32 NumberOfProcessors = Environment.ProcessorCount;

	internal static List<Candidate> SearchParallel(List<Candidate> candidates, String query) {
		SearchQuery searchString = new SearchQuery( query );
		// An empty query returns a copy of every candidate, so callers can change the result
		// without touching the input list.
		if ( searchString.Segments.Length == 0 )
			return new List<Candidate>( candidates );

		// AsOrdered keeps the input order inside each rank group, so equally ranked items stay in
		// their original list order.
		var filtered = candidates
			.AsParallel()
			.AsOrdered()
			.WithExecutionMode( ParallelExecutionMode.ForceParallelism )
			.WithDegreeOfParallelism( Math.Max( 1, NumberOfProcessors - 1 ) )
			.Select( candidate => new RankedItem { rank = RankItem( searchString, candidate ), entry = candidate } )
			.Where( item => item.rank != MatchRank.None )
			.GroupBy( item => item.rank )
			.OrderBy( g => g.Key )
			.SelectMany( g => g.Select( item => item.entry ) );

		return filtered.ToList();
	}

	private static MatchRank RankItem( SearchQuery query, Candidate item ) {
		MatchRank rank = RankSegments( query, item );
		// The whole-query check only runs for multi-segment queries that already match every
		// segment, and it can only raise the rank.
		if ( rank != MatchRank.None && query.Segments.Length > 1 ) {
			MatchRank wholeQueryRank = RankWholeQuery( query.Text, item );
			if ( wholeQueryRank != MatchRank.None ) {
				// The lower value wins; for example, Contains (5) combined with QueryPrefix (2)
				// gives 2.
				rank = (MatchRank) Math.Min( (Int32) rank, (Int32) wholeQueryRank );
			}
		}
		return rank;
	}

	private static MatchRank RankWholeQuery( String normalizedQuery, Candidate item ) {
		switch ( RankSegment( new ArgumentSpec( normalizedQuery, 2, false, false ), item ) ) {
			case MatchRank.Exact:
				return MatchRank.QueryExact;
			case MatchRank.Prefix:
				return MatchRank.QueryPrefix;
			default:
				return MatchRank.None;
		}
	}

	private static MatchRank RankSegments( SearchQuery query, Candidate item ) {
		// Starting at Other (6), the highest rank, lets any segment only lower it; zero segments
		// would leave Other.
		MatchRank resultRank = MatchRank.Other;

		foreach ( ArgumentSpec segment in query.Segments ) {
			MatchRank segmentRank = RankSegment( segment, item );
			resultRank = (MatchRank) Math.Min( (Int32) resultRank, (Int32) segmentRank );
			if ( resultRank == MatchRank.None ) {
				return MatchRank.None; // one segment without a match excludes the item
			}
		}

		return resultRank;
	}

	private static MatchRank RankSegment( ArgumentSpec segment, Candidate item ) {
		if ( !segment.IsExcluding() && !segment.IsNameOnly() ) {
			return RankPlainSegment( segment, item );
		}

		if ( !segment.IsExcluding() && segment.IsNameOnly() ) {
			return RankNameSegment( segment, item );
		}

		// An excluding segment that is not name-only drops items whose path contains its name and
		// leaves all others at the weakest rank.
		if ( segment.IsExcluding() && !segment.IsNameOnly() ) {
			return IndexOf( item.GetFilePath(), segment.GetName() ) >= 0
				? MatchRank.None
				: MatchRank.Other;
		}

		// An excluding name-only segment drops items whose folder name contains its name; others rank as
		// Contains.
		if ( segment.IsExcluding() && segment.IsNameOnly() ) {
			return IndexOf( item.GetName(), segment.GetName() ) >= 0
				? MatchRank.None
				: MatchRank.Contains;
		}

		return MatchRank.None;
	}

	private static MatchRank RankPlainSegment( ArgumentSpec segment, Candidate item ) {
		String name = segment.GetName();

		// Optimize for a single typed character
		if ( segment.GetIndex() == 0 && name.Length == 1 ) {
			if ( IndexOf( item.GetName(), name, 0, 1 ) == 0 ) {
				return item.GetName().Length != 1 ? MatchRank.Prefix : MatchRank.Exact;
			}
			if ( IndexOf( item.GetFilePath(), name, 0, 1 ) != 0 ) {
				return MatchRank.None;
			}
			return MatchRank.Other;
		}

		Int32 searchHitIndex = IndexOf( item.GetFilePath(), name );
		if ( searchHitIndex < 0 ) {
			return MatchRank.None;
		}

		Int32 nameHitIndex = IndexOf( item.GetName(), name );
		if ( nameHitIndex == 0 && name.Length == item.GetName().Length ) {
			return MatchRank.Exact;
		}
		if ( nameHitIndex == 0 ) {
			return MatchRank.Prefix;
		}
		if ( nameHitIndex >= 0 ) {
			return MatchRank.Contains;
		}
		// Reaching this point means the match is in the path but not in the name.
		if ( searchHitIndex >= 0 ) {
			return MatchRank.Other;
		}
		return MatchRank.None;
	}

	private static MatchRank RankNameSegment( ArgumentSpec segment, Candidate item ) {
		Int32 nameHitIndex = IndexOf( item.GetName(), segment.GetName() );
		if ( nameHitIndex == 0 && segment.GetName().Length == item.GetName().Length ) {
			return MatchRank.Exact;
		}
		if ( nameHitIndex == 0 ) {
			return MatchRank.Prefix;
		}
		if ( nameHitIndex >= 0 ) {
			return MatchRank.Contains;
		}
		return MatchRank.None;
	}

	private static Int32 IndexOf( String text, String queryString ) {
		return IndexOf( text, queryString, 0, text.Length );
	}

	private static Int32 IndexOf( String text, String queryString, Int32 startPoint, Int32 segmentLength ) {
		// IgnoreNonSpace lets accented letters match plain ones, so "e" finds "é".
		return CultureInfo.InvariantCulture.CompareInfo.IndexOf( text, queryString, startPoint, segmentLength,
			CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace );
	}

	/// <summary>
	/// How well an item matches a query; lower values rank first, <c>None</c> means no match.
	/// </summary>
	private enum MatchRank {
		None = 0,
		QueryExact = 1,
		QueryPrefix = 2,
		Exact = 3,
		Prefix = 4,
		Contains = 5,
		Other = 6,
	}

	/// <summary>
	/// A item that is used in ordering search results depending on what they are matched on.
	/// </summary>
	private sealed class RankedItem {
		internal MatchRank rank;
		internal Candidate entry;
	}
}
