/// <summary>
/// Lists the two hull kinds, FastHull and LegacyHull, as enum values.
/// </summary>
public enum HullType
{
	FastHull,
	LegacyHull
}
