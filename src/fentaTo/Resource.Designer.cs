#pragma warning disable 1591

namespace fentaTo
{
	public partial class Resource
	{
		public Resource() : base()
		{
		}
	}
}
#pragma warning restore 1591
