// Stand-in for the reorderable-list inspector kit (Malee): a plain list and an attribute that does nothing.
namespace Malee
{
	public class ReorderableAttribute : System.Attribute
	{
	}

	public class ReorderableArray<T> : System.Collections.Generic.List<T>
	{
	}
}
