using System;

/// <summary>
/// Each switch is matched whole and ignoring case, in any order. Repeats change nothing and unknown
/// arguments are ignored.
/// </summary>
internal sealed class OptionFlags
{
    internal OptionFlags(string[] args)
    {
        foreach (string arg in args)
        {
            if (arg.Equals(ResourceStrings.GetString(-1386152460), StringComparison.OrdinalIgnoreCase))
            {
                _optionOne = true;
            }
            else if (arg.Equals(ResourceStrings.GetString(-1386152467), StringComparison.OrdinalIgnoreCase))
            {
                _optionTwo = true;
            }
            else if (arg.Equals(ResourceStrings.GetString(-1386152679), StringComparison.OrdinalIgnoreCase))
            {
                _optionThree = true;
            }
            else if (arg.Equals(ResourceStrings.GetString(-1386152701), StringComparison.OrdinalIgnoreCase))
            {
                _optionFour = true;
            }
        }
    }

    internal bool IsOptionOne()
    {
        return _optionOne;
    }

    internal bool IsOptionTwo()
    {
        return _optionTwo;
    }

    internal bool IsOptionThree()
    {
        return _optionThree;
    }

    internal bool IsOptionFour()
    {
        return _optionFour;
    }

    private readonly bool _optionOne;

    private readonly bool _optionTwo;

    private readonly bool _optionThree;

    private readonly bool _optionFour;
}
