/// <summary>
/// Concatenates each argument's string form in order; null items add nothing.
/// </summary>
public static class PublicMethod
{
	public static string StringBuild(params object[] objects)
	{
		return string.Concat(objects);
	}
}
