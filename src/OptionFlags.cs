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
                _setRunAtStartup = true;
            }
            else if (arg.Equals(ResourceStrings.GetString(-1386152467), StringComparison.OrdinalIgnoreCase))
            {
                _startedAtLogon = true;
            }
            else if (arg.Equals(ResourceStrings.GetString(-1386152679), StringComparison.OrdinalIgnoreCase))
            {
                _registration = true;
            }
            else if (arg.Equals(ResourceStrings.GetString(-1386152701), StringComparison.OrdinalIgnoreCase))
            {
                _shortDelay = true;
            }
        }
    }

    internal bool IsSetRunAtStartup()
    {
        return _setRunAtStartup;
    }

    internal bool IsStartedAtLogon()
    {
        return _startedAtLogon;
    }

    internal bool IsRegistration()
    {
        return _registration;
    }

    internal bool IsShortDelay()
    {
        return _shortDelay;
    }

    private readonly bool _setRunAtStartup;

    private readonly bool _startedAtLogon;

    private readonly bool _registration;

    private readonly bool _shortDelay;
}
