// Stand-in for ex2D's namespace ex2D.Detail, which the code names in a using line and uses nothing from.
namespace ex2D.Detail
{
	internal static class exDetail
	{
	}
}
