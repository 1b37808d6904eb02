/*
 * Reads user settings from a RegistrySettings store opened on the application host's registry
 * path, looking up each key through a resource-string id. Boolean flags and the default label fall
 * back to the matching value from the wrapped defaults source, so a missing stored value yields
 * that default. The two name lists fall back to an empty string, and ReadCount uses the value the
 * caller passes in. Dispose releases only the registry store, not the defaults source.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

internal sealed class ConfigSettingsReader : ISettingsSource, IDisposable
{
	private readonly ISettingsSource defaults;

	/// <summary>
	/// Created when the reader is constructed; the reader owns it and Dispose releases it.
	/// </summary>
	private readonly RegistrySettings settings = new RegistrySettings(AppHost.GetInstance().GetRegistryPath());

	internal ConfigSettingsReader(ISettingsSource defaults)
	{
		this.defaults = defaults;
	}

	[SpecialName]
	public bool IsCompactMode()
	{

		return this.settings.GetBool(ResourceStrings.GetString(-1386152929), this.defaults.IsCompactMode());
	}

	[SpecialName]
	public string[] ExcludedNames()
	{

		return this.settings.GetStringArray(ResourceStrings.GetString(-1386152897), string.Empty);
	}

	[SpecialName]
	public string[] IncludedNames()
	{

		return this.settings.GetStringArray(ResourceStrings.GetString(-1386152875), string.Empty);
	}

	[SpecialName]
	public string DefaultLabel()
	{

		return this.settings.GetStringOr(ResourceStrings.GetString(-1386152893), this.defaults.DefaultLabel());
	}

	[SpecialName]
	public bool IsHidden()
	{

		return this.settings.GetBool(ResourceStrings.GetString(-1386152836), this.defaults.IsHidden());
	}

	[SpecialName]
	public bool IsLocked()
	{

		return this.settings.GetBool(ResourceStrings.GetString(-1386152854), this.defaults.IsLocked());
	}

	[SpecialName]
	public bool IsPinned()
	{

		return this.settings.GetBool(ResourceStrings.GetString(-1386152576), this.defaults.IsPinned());
	}

	public int ReadCount(int defaultValue)
	{

		return this.settings.GetInt(ResourceStrings.GetString(-1386152516), defaultValue);
	}

	public Launcher BuildOptions()
	{

		// Missing values give a null string and false for each of the four flags; the last
		// Launcher argument is always null.
		return Launcher.Create(this.settings.GetStringOr(ResourceStrings.GetString(-1386165502), null), this.settings.GetBool(ResourceStrings.GetString(-1386165423), false), this.settings.GetBool(ResourceStrings.GetString(-1386154877), false), this.settings.GetBool(ResourceStrings.GetString(-1386154796), false), this.settings.GetBool(ResourceStrings.GetString(-1386165384), false), null);
	}

	public string ReadLabelById(uint id)
	{

		return this.settings.GetStringOr(ConfigSettingsReader.FormatLabelKey(id), string.Empty);
	}

	private static string FormatLabelKey(uint id)
	{

		// Invariant culture keeps the id's digits the same whatever the user's locale, so each id
		// maps to one stable key.
		return string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(-1386152481), id);
	}

	public void Dispose()
	{

		this.settings.Dispose();
	}
}
