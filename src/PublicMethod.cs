using System.Text;

public static class PublicMethod
{
	public static string StringBuild(params object[] objects)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < objects.Length; ++i)
		{
			sb.Append(objects[i]);
		}
		return sb.ToString();
	}
}
